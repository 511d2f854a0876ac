/*
 * Shows a dialog listing the user's unconfirmed shop offers, each with a buy button. Create calls
 * Set before Open, and Set picks a grid, adds one cell per unconfirmed offer and stops background
 * taps from closing the window. A purchase runs in a coroutine that disables the close button
 * until IapPurchaseFacade answers; on success it hides the bought cell and closes the window once
 * none remain. Closing runs the caller's callback, removes the listed offers from user data and
 * tells the server they were seen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI.Common;
using Gsc.App.GameNotify;
using Gsc.App;
using Decoration;
using System;

/// <summary>
/// ショップオファー ウィンドウ
/// </summary>
public class ShopOfferWindow : WindowContentBase
{
	/// <summary>
	/// アイテムの表示だけをサポートした、ヌルいアイテム生成グリッド
	/// </summary>
	public UIGrid m_grid_left_alin;
	public UIGrid m_grid_centering;

	/// <summary>
	/// 特商法プレート
	/// </summary>
	public UIEventListener m_tokushouhou_btn;

	/// <summary>
	/// 特商法表示Webビュー
	/// </summary>
	public TokushouhouWebView m_tokushou_webview;

	/// <summary>
	/// スクロールビュー
	/// </summary>
	public UIScrollView m_scroll_view;

	// 商品情報データ
	SvUserCpShopOfferItem[] data;

	// オファー画面を呼び出す箇所
	InsertionPlaceDef place;

	// 閉じた時の処理
	System.Action eventClosed;

	// アイテムが入るグリッド
	UIGrid m_grid;

	void Awake()
	{
		m_tokushouhou_btn.onClick = delegate (GameObject go)
		{
			SeManager.PlayOpenWindow();
			m_tokushou_webview.gameObject.SetActive(true);
		};
	}

	void Set(InsertionPlaceDef place, SvUserCpShopOfferItem[] data, System.Action eventClosed)
	{
		
		m_scroll_view.ResetPosition();


		// The grid choice counts every entry, confirmed or not. Three offers with one confirmed
		// still use the left-aligned grid, even though only two cells appear.
		if (data.Length <= 2)
		{
			m_grid = m_grid_centering;
		}
		else
		{
			m_grid = m_grid_left_alin;
		}
	
		this.data = data;
		this.place = place;

		// 背景をタップしても閉じない用に設定
		SetEnableWallClose(false);

		var offer_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Shop/offer_img.prefab");

		foreach (var offer_data in data)
		{
			// 購入済み商品は表示しない
			if (offer_data.confirmed == 1)
			{
				continue;
			}

			// 商品が2つ以上あるので、生成して毎回表示
			var offer_ui = UnityEngine.Object.Instantiate(offer_prefab) as GameObject;
			ShopOfferItemCell offer = offer_ui.GetComponent<ShopOfferItemCell>();

			// オファーデータを渡す
			offer.Set( offer_data, OnClickPurchase);

			// グリッドに追加
			m_grid.AddChild(offer_ui.transform);
			offer_ui.transform.localScale = Vector3.one;
		}

		m_grid.Reposition();

		this.eventClosed = eventClosed;
		GameObject scroll_view = m_scroll_view.transform.gameObject;
		Vector3 vec = scroll_view.transform.position;
		vec.x = 0;
	}

	// ショップ(オファー)商品購入ボタンが押されたときに呼ばれる
	void OnClickPurchase(ShopOfferItemCell cell)
	{
		SeManager.PlaySelect();

		// コルーチンで作ってるのは、ただ処理待ちが多くて
		// class内でコルーチン汚染するのがきもいだけ
		StartCoroutine(StartPurchase(cell));
	}

	IEnumerator StartPurchase(ShopOfferItemCell cell)
	{
		SetEnableCloseButton(false);

		// waiting is checked once per frame, so the close button stays disabled until the facade's
		// callback fires, whether or not it succeeded.
		bool waiting = true;
		new IapPurchaseFacade(cell.Data.product_id, delegate (bool success)
		{
			waiting = false;
			if (success)
			{
				cell.gameObject.SetActive(false);

				UserDataManager.RemoveCpShopOfferData(cell.Data.uniq_id);

				m_grid.Reposition();

				// 最後の商品なら閉じる
				// 購入済み商品を表示させないで、グリッドの子オブジェクトを参照する
				if (m_grid.GetChildList().size == 0)
				{
					Close();
				}
			}

		}, cell.Data.uniq_id);

		// 購入処理終了待ち
		while (waiting)
		{
			yield return null;
		}

		SetEnableCloseButton(true);

		yield break;
	}

	// 閉じた時の後処理
	protected override void OnClosed()
	{
		base.OnClosed();

		// 外から渡された処理を実行
		if (eventClosed != null)
		{
			eventClosed();
		}

		// コネクト作るのがかったるくて、DLCを参考にしてみた
		var connection = new ConnectBase();

		// 見ていないオファーデータを確認したことで、confirmedを1にするので、IDリストを作る
		List<long> uniq_ids = new List<long>();

		// Offers bought in this window are still in data with confirmed 0, so their ids are sent
		// as well.
		foreach (var item in this.data)
		{
			// 購入済み商品はリクエストしない
			if (item.confirmed == 1)
			{
				continue;
			}

			var offer_item = item as SvUserCpShopOfferItem;

			uniq_ids.Add(offer_item.uniq_id);

			// 確認したので、排除(気が向いたら、confirmedに直接書き込みたいのだけど)
			UserDataManager.RemoveCpShopOfferData( offer_item.uniq_id);
		}

		// 未確認を可を求める
		connection.Request
			(
				GameNotifyCpShopOfferConfirmedRequest.Create(uniq_ids.ToArray())
				, null	// 成功時
				, false	// 通信成功後のコールバックをもとにインジケータ消すかどうか
				, false	// エラーダイアログ
				, null	// 失敗時
				, null	
			);
		// The window is destroyed right after sending, without waiting for the request, which has
		// no callbacks and shows no error dialog.
		DestroyWindow();
	}

	/// <summary>
	/// 開く
	/// </summary>
	public static void Create(InsertionPlaceDef place, SvUserCpShopOfferItem[] data, System.Action eventClosed = null)
	{
		string path = "Assets/Resources/Prefabs/Interfaces/Shop/offer_window.prefab";

		var window = Create<ShopOfferWindow>(path, PANEL_TYPE.UI_DIALOG);
		window.Set(place, data, eventClosed);

		// before 呼ぶとリプレイスで落ちる
		window.Open();
	}
}
