using UnityEngine;

/// <summary>
/// Something on the home port that the player taps (a building, a ship...): Load says what kind it
/// is, and the home port calls its tap handlers.
/// </summary>
public class SimTapObject : MonoBehaviour
{
	public TAP_OBJ_TYPE		m_obj_type;
	protected int			m_tap_id;
	protected int			m_index;

	public void Load( TAP_OBJ_TYPE type, int id )
	{
		m_obj_type	= type;
		m_tap_id	= id;
	}

	// タップされた
	public virtual void OnTapEvent()
	{
	}

	// 頭上のアイコンがタップされた
	public virtual void OnIconTapEvent()
	{
	}

	// 選択の取り消し
	public virtual void Cancel()
	{
	}

	// 今の位置に置けるか
	public virtual bool IsSetOK()
	{
		return true;
	}
}
