using UnityEngine;

/// <summary>
/// The decoration point display of a PvP battle, shown while the opponent's points are.
/// </summary>
public class UIDecorationPointInfo : MonoBehaviour
{
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
