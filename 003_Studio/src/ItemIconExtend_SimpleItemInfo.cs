/*
 * Makes an ItemIcon open an info window for its server item data, on either long press or click,
 * chosen once in Start.
 */
using System;
using UnityEngine;

/// <summary>
/// アイテムアイコン　タップでアイテム情報ウインドウを開く
/// </summary>
[RequireComponent(typeof(ItemIcon))]
public class ItemIconExtend_SimpleItemInfo : IconExtend
{
	public bool openByLongPush = true;	// 長押しで開く
	public bool windowWithConfirmButton;
	public bool windowDestroyWhenClose;
	public Action onClosed;			// ウインドウを閉じたときに走るイベント

	private ItemIcon target;

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		target = GetComponent<ItemIcon>();

		if (openByLongPush)
		{
			// Assignment replaces any handler already on that event.
			target.eventLongPush = _ => OpenItemInfo();
		}
		else
		{
			target.eventClicked = _ => OpenItemInfo();
		}
	}

	/// <summary>
	/// アイテム情報ウインドウを開く
	/// </summary>
	void OpenItemInfo()
	{
		DataContainerWindowBase window = null;
		window = ItemInfoWindow.Create(target.SvData, true, windowWithConfirmButton);

		// Close handlers run onClosed first, then destroy the window when requested.
		if (onClosed != null)
		{
			window.m_window.ClosedDelegate += onClosed;
		}
		if (windowDestroyWhenClose)
		{
			window.m_window.ClosedDelegate += () =>
			{
				window.DestroyWindow();
			};
		}
	}
}
