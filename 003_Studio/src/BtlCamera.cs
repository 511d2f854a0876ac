using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle camera: where it looks from for each battle camera kind (ready, fort, PvP, fade),
/// following the player's mother ship, and the UI widgets that are laid out against it.
/// </summary>
public class BtlCamera : MonoBehaviour
{
	public static readonly Vector3 READY_OFFSET = new Vector3(0.0f, 40.0f, -40.0f);
	public static readonly Vector3 FORT_OFFSET = new Vector3(0.0f, 60.0f, -50.0f);
	public static readonly Vector3 PVP_OFFSET = new Vector3(0.0f, 50.0f, -30.0f);

	public Camera m_camera;
	public BTL_CAMERA m_camera_type = BTL_CAMERA.BATTLE_READY;
	List<UIWidget> m_widgets = new List<UIWidget>();

	public void Load()
	{
		if (m_camera == null) m_camera = GetComponent<Camera>();
		if (m_camera == null) m_camera = gameObject.AddComponent<Camera>();
	}

	public void AddWidgets(UIWidget widget)
	{
		if (widget != null && !m_widgets.Contains(widget)) m_widgets.Add(widget);
	}

	/// <summary>The widgets are fitted to the camera's screen.</summary>
	public void CalculateWidgets()
	{
		foreach (UIWidget w in m_widgets) w.SetDimensions(Screen.width, Screen.height);
	}

	public void Init()
	{
		m_camera_type = BtlMain.GetBtlMain().IsFortBattle() ? BTL_CAMERA.BATTLE_READY_FORT : BTL_CAMERA.BATTLE_READY;
	}

	public void SetInitCamera()
	{
		Exec();
	}

	/// <summary>
	/// The camera goes to its place at once (nothing is drawn); at the battle-ready place (or after
	/// the fade) the countdown to the battle's start runs, as the camera's move ends.
	/// </summary>
	public void SetCamera(BTL_CAMERA camera_type)
	{
		m_camera_type = camera_type;
		if (camera_type != BTL_CAMERA.BATTLE_READY_PVP)
		{
			BtlMain.GetBtlMain().StartBattleWaitTimer();
		}
	}

	Vector3 GetOffset()
	{
		switch (m_camera_type)
		{
			case BTL_CAMERA.BATTLE_READY_FORT:
			case BTL_CAMERA.FADE_FORT:
				return FORT_OFFSET;
			case BTL_CAMERA.BATTLE_READY_PVP:
				return PVP_OFFSET;
			default:
				return READY_OFFSET;
		}
	}

	/// <summary>The camera follows the player's mother ship from the offset of its kind.</summary>
	public void Exec()
	{
		Ship mother = BtlMain.GetBtlMain().GetMotherShip(PLAYER_TYPE.PLAYER);
		if (mother == null) return;
		Vector3 target = mother.GetShipPosition();
		transform.position = target + GetOffset();
		transform.LookAt(target);
	}
}
