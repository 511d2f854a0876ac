using System;
using UnityEngine;

/// <summary>
/// The window that tells of a ship's upgrade: it shows the ship through the ship info window's
/// parts (its name, hit points and equipment, whose icons lead to their upgrade); its upgrade
/// button starts the ship's upgrade (upgrade callback) and closes it; closing it any way runs the
/// close callback. Instance is the window open now (null while none is).
/// </summary>
public class ShipUpgradeInfoWindow : WindowContentBase
{
	public static ShipUpgradeInfoWindow Instance { get; private set; }

	[SerializeField]
	GameObject m_upgrade_button;

	[SerializeField]
	ShipInfoWindow m_ship_info;

	Action m_upgrade = null;
	Action m_close = null;

	public GameObject UpgradeButton
	{
		get { return m_upgrade_button; }
	}

	//------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(m_upgrade_button).onClick = OnClickUpgrade;
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		if (Instance == this)
		{
			Instance = null;
		}
		Action close = m_close;
		m_close = null;
		if (close != null)
		{
			close();
		}
		DestroyWindow();
	}

	//------------------------------------------
	private void OnClickUpgrade(GameObject obj)
	{
		SeManager.PlaySelect();
		Action upgrade = m_upgrade;
		m_upgrade = null;
		if (upgrade != null)
		{
			upgrade();
		}
		Close();
	}

	#region
	//------------------------------------------
	/// <summary>
	/// Opens the window for the player's ship user_ship_id.
	/// </summary>
	public static ShipUpgradeInfoWindow Open(long user_ship_id, Action upgrade, Action close)
	{
		ShipUpgradeInfoWindow window = WindowBase.Create<ShipUpgradeInfoWindow>("Assets/Resources/Prefabs/Interfaces/Sim/ship_upgrade_info_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "ship_upgrade_info_window");
		window.m_upgrade = upgrade;
		window.m_close = close;
		Instance = window;
		window.Open();
		window.m_ship_info.SetData(user_ship_id, true);
		return window;
	}
	#endregion
}
