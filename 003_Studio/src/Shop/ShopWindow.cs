/*
 * Builds and runs the shop screen. On wake it merges the store products prepared by
 * InAppPurchaseControl with the user's confirmed shop offers and an optional NOAH_OFFER entry,
 * then sorts them by priority. Once the default image asset has loaded, it fills a grid with one
 * cell per displayable item. Clicking a cell opens a confirmation dialog whose text is built from
 * the item's type and prizes; accepting registers age-check, success and failure callbacks and
 * hands the product to InAppPurchaseControl. m_attempt_to_buy marks the single purchase in
 * progress and blocks further clicks until success, failure or a declined age check clears it, and
 * closing reports m_answer to the callback given to Open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Net.Crypto;
using GameWebAPI;

namespace Shop
{
    /// <summary>
    /// One row of the shop lineup. CreateShopItemWork fills it from a store product, and
    /// BuildLineupData and GetDebugLineup set it up directly for the NOAH_OFFER and debug entries;
    /// the grid cells and the confirmation dialog read it.
    /// </summary>
    public class ShopItem
    {
        public CpShopItemDef type;
        /// <summary>
        /// Display text taken from the store. CreateShopItemWork substitutes a fixed ¥0 "store not
        /// connected" string when the store gives an empty or "\0" price.
        /// </summary>
        public string price;
        public int num_pay;
        public int num_free;
        public string name;
        public string product_id;
        public SvCpPrizepackData[] prizes;
        public SvCpShopItemLimited limited_item;
        /// <summary>
        /// Ascending sort key. BuildLineupData orders by it, so in-date offers (set to -1) come
        /// first and the NOAH_OFFER entry (999) comes last.
        /// </summary>
        public int priority;
        /// <summary>
        /// CreateLineupCell makes cells only for items with this set; in-date offers force it on.
        /// </summary>
        public bool display_shop;
        public string img_name = ShopWindow.DEFAULT_IMG_NAME;
        public SvUserCpShopOfferItem offer;	// オファーの場合のみ利用
    }
}

/// <summary>
/// ショップ画面
/// </summary>
public class ShopWindow : FullWindowBase
{
	/// <summary>
	/// A hero-detail button to be placed inside the confirmation dialog, paired with the index of
	/// the text line it belongs to.
	/// </summary>
	private struct ShopHeroButton
	{
		public GameObject obj;
		/// <summary>
		/// Number of dialog text lines before this prize; OpenConfirmDialog turns it into a
		/// downward offset of 32 units per line.
		/// </summary>
		public int count;

		public ShopHeroButton(GameObject p1, int p2)
		{
			obj = p1;
			count = p2;
		}
	}

	public event Action<int,object[]> eventOpenHeroDialog;

	public enum Reply
	{
		Canceled,
		Purchased,
	}

	public const string DEFAULT_IMG_NAME = "shop_gem_01";

	/// <summary>
	/// Hero shown by OnHeroDetailCliecked. OpenConfirmDialog resets these to zero, and each hero
	/// prize overwrites them with its id plus a fixed rarity of 5 and level of 60.
	/// </summary>
	private int hero_ID;
	private int hero_Rarity;
	private int hero_Lv;
	private int evo_Num;

	[SerializeField]
	private TokushouhouWebView m_tokushou_webview;
	[SerializeField]
	private UIEventListener m_tokushou_button;

	[SerializeField]
	private GameObject m_cell_btn_prefab;

	[SerializeField]
	private UIGrid m_grid;

	[SerializeField]
	private GameObject storeUnableObject;

	/// <summary>
	/// ショップ画面が終る際のコールバック
	/// </summary>
	private Action<Reply> m_closed;
	/// <summary>
	/// ショップ画面始める際のコールバック
	/// </summary>
	private Action m_opened;

	/// <summary>
	/// 施設画面の返答
	/// </summary>
	private Reply m_answer;

	// 表示用のリテラル
	private List<Shop.ShopItem> m_items;

	/// <summary>
	/// <para>現在購入途中の商品</para>
	/// <para>意味的に、購入処理完了するとけされる</para>
	/// </summary>
	private Shop.ShopItem m_attempt_to_buy;

	// 現在購入しようとしている商品が、オファーの時のuniqid
	// セキュリティチェックのために、現購入商品が、オファーであることをチェックしたいので
	private long m_offer_item_uid;

	/// <summary>
	/// The lineup is built here so that m_items exists before the Start coroutine creates cells.
	/// The legal-notice web view, its button and the store-unavailable notice all start hidden;
	/// Start later checks the store flag for the notice.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		BuildLineupData();

		m_tokushou_webview.gameObject.SetActive(false);
		m_tokushou_button.gameObject.SetActive(false);		

		storeUnableObject.SetActive(false); 
	}

	IEnumerator Start ()
    {
        // Cells are built only after the default image finishes loading, because every item
        // without its own img_name uses it; OnClosed unloads the same path.
        yield return StartCoroutine(AssetBundleManager.WaitForLoad("Assets/Download/Textures/Shop/" + DEFAULT_IMG_NAME + ".png", false));

		CreateLineupCell();

		if (storeUnableObject != null)
		{
			// When the store is disabled, the notice is shown and CreateLineupCell keeps only
			// NOAH_OFFER items.
			bool store_enable = GameFunction.IsEnabled(GameFunction.EnableType.STORE);
			storeUnableObject.SetActive(!store_enable);
		}

		// NGUIの不思議なので、見づらくしてます
		m_grid.transform.parent.localPosition = Vector3.zero;
    }

	protected override void	OnClickClose(GameObject go)
	{
		base.OnClickClose (go);
		// This cancel is set after base.OnClickClose, and OnClosed later passes it to the closed
		// callback.
		m_answer = Reply.Canceled;
	}

	protected override void	OnClosed()
	{
		// Teardown runs in this order: release the default image, report the reply to the caller,
		// stop listening for purchase success, then destroy the window.
		base.OnClosed ();

		AssetBundleManager.UnloadFile("Assets/Download/Textures/Shop/" + DEFAULT_IMG_NAME + ".png");
		AssetBundleManager.UnloadExec();

		if (m_closed != null)
		{
			// m_answer starts as Canceled, the enum's zero value, and becomes Purchased only in
			// PurchaseSuccess.
			m_closed(m_answer);
		}

		// 購入完了のイクセプションを受け取らない
		( ( InAppPurchaseControlJack )( SingletonBase< InAppPurchaseControl>.Instance ) ).purchaseSuccessDelegate = null;

		DestroyFullWindow();
	}

	protected override void OnOpened()
	{
		base.OnOpened();

		// The static Open calls SetEvent before Open, so this callback is already in place when
		// the window opens.
		if (m_opened != null)
		{
			m_opened();
		}
	}

	/// <summary>
	/// 購入施設アイテムをグリッドに格納
	/// </summary>
	private void CreateLineupCell()
	{
		// Items keep the priority order from BuildLineupData, so cells are added to the grid in
		// that order.
		foreach (var item in m_items)
		{
			if( GameFunction.IsEnabled(GameFunction.EnableType.STORE) == false &&
				item.type != CpShopItemDef.NOAH_OFFER)
			{
				continue;
			}

			if( ! item.display_shop)
			{
				continue;
			}

			// Each cell reports clicks through OnItemClicked and sizes its collider to the grid's
			// cell width. A prefab without ShopItemCell is still added to the grid, just without
			// data.
			var shop_object = Instantiate(m_cell_btn_prefab) as GameObject;
			var shop_cell = shop_object.GetComponent<ShopItemCell>();

			if (shop_cell != null)
			{
				shop_cell.SetItem(item);
				shop_cell.eventCellClicked = OnItemClicked;
				shop_cell.SetColliderWidth(m_grid.cellWidth);
			}

			m_grid.AddChild(shop_object.transform);
			shop_object.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// 購入施設画面でアイテムがクリックされた
	/// </summary>
	/// <param name="item">クリックされたアイテム</param>
	private void OnItemClicked(Shop.ShopItem item)
	{
		// 購入するための処理中は無視
		if(m_attempt_to_buy != null)
		{
			return;
		}

		// NOAH_OFFER items open the offer wall with the stored account id instead of a dialog, and
		// do nothing if the handler is missing or disabled. Every other type goes to the
		// confirmation dialog.
		if (item.type == CpShopItemDef.NOAH_OFFER)
		{
			if (NoahHandler.Instance && NoahHandler.Instance.enabled)
			{
				NoahUnity.Noah.Instance.Offer(PlayerPrefs.GetString("account_id"), NoahUnity.Noah.Orientation.DEFAULT);
			}
		}
		else
		{
			OpenConfirmDialog(item);
		}
	}

	public void OnHeroDetailCliecked(GameObject obj)
	{
		// Opens the detail of the hero stored by the most recent OpenConfirmDialog call.
		ChatHeroWindow.CreateAndOpen(hero_ID, hero_Rarity, hero_Lv, evo_Num, HeroUtil.IsAwoken(hero_ID));
	}

	/// <summary>
	/// Each piece of dialog text is built separately and then substituted for its placeholder in
	/// the localized template from dialog data 39; pieces that stay empty simply erase their
	/// placeholder. count tracks how many text lines come before each prize, so hero-detail buttons
	/// can sit beside their line. For example, an item with both paid and free gems has count 2
	/// when its first prize is reached.
	/// </summary>
	private void OpenConfirmDialog(Shop.ShopItem item)
	{
		// 有償CP購入
		string buyText = string.Empty;

		// 無償CP購入
		string freeText = string.Empty;

		// アイテムセット
		string itemsetStr = string.Empty;

		// アイテム
		string itemStr = string.Empty;

		// オマケ
		string omake = string.Empty;

		List<ShopHeroButton> heroList = new List<ShopHeroButton>();
		heroList.Clear();

		int count = 0;

		// These are reset so that a hero from a previously viewed item does not carry over into
		// this dialog.
		hero_ID = 0;
		hero_Rarity = 0;
		hero_Lv = 0;
		evo_Num = 0;

		if (0 < item.num_pay)
		{
			// Each gem line adds one to count.
			buyText = "<icon=font_gem_icon_24>" + string.Format(Localization.Get("SHOP_CONFIRM_PAY"), SimFunc.GetResourcesStr(item.num_pay));
			++count;
		}
		
		if (0 < item.num_free)
		{
			freeText = "<icon=font_gem_icon_24>" + string.Format(Localization.Get("SHOP_CONFIRM_FREE"), SimFunc.GetResourcesStr(item.num_free));	
			++count;
		}

		// ショップアイテムタイプ
		if (item.type == CpShopItemDef.ITEM_PACK)
		{
			// ジェムのアイテムパック/スターターパック
			// ジェムと別にアイテムが付属している
			itemsetStr = Localization.Get("SHOP_CONFIRM_ITEMSET");
			// The localized itemset format takes the prize lines as {0}. With null prizes,
			// itemsetStr ends up empty rather than holding the raw format.
			string itemsStr = string.Empty;
			if (item.prizes != null)
			{
				foreach (var data in item.prizes)
				{
					string text = string.Empty;
					string num_str = string.Format(Localization.Get("SHOP_GEM_UNIT"), data.prize_num);

					switch (data.prize_type)
					{
						// Prize type 6 is handled as a hero. Besides the name, a button is
						// instantiated from a loaded prefab to open the hero detail, and it is
						// stored with the current line count.
						case 6:	// ヒーロー
							text = num_str + " (" + HeroUtil.GetName(data.prize_id) + ")";
							var heroButton = Instantiate(ResourceLoader.Load("Assets/Resources/Caldeza/WarPirates/Prefab/shop_cell_coll")) as GameObject;
							hero_ID = data.prize_id;
							hero_Rarity = 5;
							hero_Lv = 60;
							evo_Num = 0;
							heroButton.GetComponent<UIEventListener>().onClick += OnHeroDetailCliecked;
							var hero = new ShopHeroButton(heroButton, count);
							heroList.Add(hero);
							break;
						default:
							text = num_str + " (" + ItemUtil.GetItemName(data.prize_type, data.prize_id) + ")";
							break;
					}

					// 文字列を作る
					itemsStr += ( IconTagDef.Get_24( data.prize_type, data.prize_id ) + text + "\n" );
					// count rises once per prize line, hero or not, which keeps it in step with
					// the text lines.
					++count;
				}

				// The trailing newline is dropped so the set block does not end with an empty
				// line.
				itemsStr = itemsStr.TrimEnd('\n');
				
				// セット作る
				itemsetStr = string.Format(itemsetStr, itemsStr);

			}
			else
			{
				itemsetStr = itemsStr;
			}
		}
		else if (item.type == CpShopItemDef.CP)
		{
			// Bonus text is built only when there is at least one prize; each line is an icon plus
			// the localized quantity, with no item name.
			if (item.prizes != null && 0 < item.prizes.Length)
			{
				string omakeFormat = string.Empty;
				omakeFormat = Localization.Get("SHOP_CONFIRM_OMAKE");
				foreach (var data in item.prizes)
				{
					string num_str = string.Format(Localization.Get("SHOP_GEM_UNIT"), data.prize_num);
					omake += ( IconTagDef.Get_24( data.prize_type, data.prize_id ) + num_str + "\n" );
				}
				
				omake = omake.TrimEnd('\n');
				
				omake = string.Format(omakeFormat, omake);
			}
		}
		else if (item.type == CpShopItemDef.OMAKE || item.type == CpShopItemDef.SHOP_OFFER)
		{
			// オファーはアイテム表記
			string offerStr = string.Empty;
			itemStr = Localization.Get("SHOP_CONFIRM_ITEM");
			
			if (item.prizes != null)
			{
				foreach (var data in item.prizes)
				{
					string num_str = string.Format(Localization.Get("SHOP_GEM_UNIT"), data.prize_num);
					
					// Offer and OMAKE lines show icon, item name and quantity, in that order.
					offerStr += (IconTagDef.Get_24(data.prize_type, data.prize_id) + ItemUtil.GetItemName(data.prize_type, data.prize_id) + num_str + "\n");
				}
				
				offerStr = offerStr.TrimEnd('\n');

				itemStr = string.Format(itemStr, offerStr);
			}
			else
			{
				itemStr = offerStr;
			}
		}
		else if (item.type == CpShopItemDef.MONTHLY_CARD)
		{
			// マンスリーカードの文字列
			string MonthlyCardStr = string.Empty;

			// While a monthly card is still running, the dialog shows days left and the end date
			// instead of rewards. The days figure is whole days plus one, so a remaining span of 2
			// days 5 hours shows as 3.
			if (InAppPurchaseControl.Instance.GetMonthlyCardDeadLine > TimeManager.CurrentTime)
			{
				// 価格ではなく期限を表示する
				long endTime = InAppPurchaseControl.Instance.GetMonthlyCardDeadLine;
				TimeSpan timeUntil = TimeUtil.GetDateTime(endTime, true) - TimeUtil.Now;
				string leftStr = Localization.Get("SHOP_MONTHLYCARD_REMAINING_DAY") + "\n";
				leftStr += Localization.Get("SHOP_MONTHLYCARD_DEADLINE") + TimeUtil.Date2String(TimeUtil.GetDateTime(endTime, true), TimeUtil.DATE_TYPE.DATE);
				leftStr += Localization.Get("SHOP_MONTHLYCARD_NO_BUY");
				MonthlyCardStr = string.Format(leftStr, timeUntil.Days + 1);
			}
			else
			{
				itemsetStr = Localization.Get("SHOP_MONTHLYCARD_GET_REWARD");

				if (item.prizes != null)
				{
					// Reads the first two prizes as the login reward and the continuous reward, in
					// that order.
					string itemstr1 = IconTagDef.Get_24(item.prizes[0].prize_type, item.prizes[0].prize_id) + item.prizes[0].prize_num + " " + Localization.Get("SHOP_MONTHLYCARD_LOGIN");
					string itemstr2 = IconTagDef.Get_24(item.prizes[1].prize_type, item.prizes[1].prize_id) + item.prizes[1].prize_num + " " + Localization.Get("SHOP_MONTHLYCARD_CONTINUOUS");

					MonthlyCardStr = itemstr1 + "\n" + itemstr2;
					MonthlyCardStr = MonthlyCardStr.TrimEnd('\n');
					MonthlyCardStr = string.Format(itemsetStr, MonthlyCardStr);
				}
			}

			// Whichever branch ran, the monthly card text fills the itemset placeholder.
			itemsetStr = MonthlyCardStr;
		}

		// 補足文
		string onceStr = string.Empty;

		// Offers are excluded here. CreateShopItemWork gives in-date offers a limited_item with
		// is_first_only = 1 to carry their time-left label, and this check keeps them from also
		// getting the once-only note.
		if (item.type != CpShopItemDef.SHOP_OFFER && item.limited_item != null)
		{
			if (item.limited_item.is_first_only == 1)
			{
				onceStr = Localization.Get("SHOP_CONFIRM_ONCE");
			}
		}

		// ダイアログを開く
		UIDialogData dialogData = DataTableManager.GetData<UIDialogData>(39);

		string title = Localization.Get(dialogData.title);

		string context = Localization.Get(dialogData.context);

		// Replace swaps every occurrence of a placeholder, and empty fragments remove theirs.
		context = context.Replace("{pay}", buyText)
			.Replace("{free}", freeText)
			.Replace("{itemset}", itemsetStr)
			.Replace("{item}", itemStr)
			.Replace("{once}", onceStr)
			.Replace("{omake}", omake);

		// 購入中も添付がある場合も、テキストの位置ずれを調整
		context = context.TrimEnd('\n');

		// すでにマンスリーカード期限内の場合の分岐
		if (item.type == CpShopItemDef.MONTHLY_CARD && InAppPurchaseControl.Instance.GetMonthlyCardDeadLine > TimeManager.CurrentTime)
		{
			// An active monthly card gets a Confirm dialog with only the deny text and no
			// callback, so this dialog offers no way to buy the card again.
			DialogMessage.Open(
				DialogBase.Type.Confirm,
				context,
				title,
				Localization.Get(dialogData.btn_txt_deny),
				string.Empty,
				null,
				null);
		}
		else
		{
			// Only a YES reply leads on to OnConfirmed; any other reply does nothing here.
			var dialog = DialogMessage.Open(
				dialogData.dialog_type,
				context,
				title,
				Localization.Get(dialogData.btn_txt_accept),
				Localization.Get(dialogData.btn_txt_deny),
				null,
				(WindowResponse.Reply rep) =>
				{
					if (WindowResponse.Reply.YES == rep)
					{
						OnConfirmed(item);
					}
				});
			if (heroList != null)
			{
				// Hero buttons are parented to the dialog's text label and positioned from its
				// height. For a label 200 high, offset is 100 - 12 = 88, and a button with count 2
				// sits at y = 88 + 3 * -32 = -8. The height is read through a global Find, while
				// the parent is looked up under the dialog's own transform.
				int lineCount = GameObject.Find("position_node/root_Panel/txt_part/txt").GetComponent<UICustomLabel>().height;
				int offset = lineCount / 2 - 12;
				for (int i = 0; i < heroList.Count; ++i)
				{
					heroList[i].obj.transform.parent = dialog.transform.Find("position_node/root_Panel/txt_part/txt");
					heroList[i].obj.transform.localPosition = new Vector3(125, offset + ((heroList[i].count + 1) * -32f), 0f);
					heroList[i].obj.transform.localScale = new Vector3(10f, 10f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// オファー購入確認ダイアログの返答
	/// </summary>
	/// <param name="item"></param>
	private void OnConfirmed(Shop.ShopItem item)
	{

		// ITEM_PACK needs a second, starter-pack confirmation before buying. CP, OMAKE, SHOP_OFFER
		// and MONTHLY_CARD buy directly, and any other type does nothing.
		if (item.type == CpShopItemDef.ITEM_PACK)
		{
			DialogMessage.Open(DIALOG_KIND.SHOP_PURCHASE_CONFIRM_STARTER_PACK, null, (WindowResponse.Reply rep) =>
			{
				if (WindowResponse.Reply.YES == rep)
				{
					// m_attempt_to_buy is set before ProcessBuy so that the purchase callbacks and
					// OnItemClicked's guard see the pending item.
					m_attempt_to_buy = item;
					ProcessBuy(m_attempt_to_buy);
				}
			});
		}
		else if (item.type == CpShopItemDef.CP || item.type == CpShopItemDef.OMAKE || item.type == CpShopItemDef.SHOP_OFFER || item.type == CpShopItemDef.MONTHLY_CARD)
		{
			m_attempt_to_buy = item;
			ProcessBuy(m_attempt_to_buy);
		}
	}

	/// <summary>
	/// <para>購入処理系の命令を投げる。</para>
	/// <para>もし年齢確認が必要なら、年齢確認⇒購入処理の順番。</para>
	/// </summary>
	/// <param name="item"></param>
	private void ProcessBuy(Shop.ShopItem item)
	{
		// オファーの商品かどうかを、プラットホーム越しであると心細いので、PDS側でも認証用に以降時に必要なので保存
		if (item.offer != null)
		{
			// Set only for offer items, then sent with the product id to SelectProduct.
			m_offer_item_uid = item.offer.uniq_id;
		}

		// All callbacks are registered before SelectProduct so that whatever it fires reaches this
		// window. The success callback goes on the InAppPurchaseControlJack view of the same
		// singleton, which is the one OnClosed clears.
		InAppPurchaseControl.Instance.PurchaseRedistAgeDelegate = new InAppPurchaseControl.RedistAgeDelegate(RedistAge);

		var control = ( ( InAppPurchaseControlJack )( SingletonBase< InAppPurchaseControl>.Instance ) );

		control.purchaseSuccessDelegate = new InAppPurchaseControl.SuccessDelegate(PurchaseSuccess);

		InAppPurchaseControl.Instance.PurchaseFailureDelegate = new InAppPurchaseControl.ErrorDelegate(PurchaseFailed);
		InAppPurchaseControl.Instance.ConfirmPurchaseDelegate = null;
		InAppPurchaseControl.Instance.SelectProduct(item.product_id, m_offer_item_uid);
	}

	/// <summary>
	/// 年齢確認をするためにアプリケーションの外へ
	/// </summary>
	/// <param name="accept"></param>
	/// <param name="deny"></param>
	private void RedistAge(InAppPurchaseControl.RedistAgeAcceptDelegate accept, InAppPurchaseControl.RedistAgeDenyDelegate deny)
	{
		// Shows the age-entry window. A YES sends year and month through accept; when that reply
		// arrives, ProcessBuy runs again with the pending item regardless of the success flag,
		// re-registering callbacks and selecting the product anew. Any other reply clears the
		// pending item, records a cancel and calls deny.
		RedistAgeWindow.Open((WindowResponse.Reply rep, int year, int month) =>
		{

			if (WindowResponse.Reply.YES == rep)
			{
				accept(year, month, (bool success, ServerWebResponse res) =>
				{
					ProcessBuy(m_attempt_to_buy);
				});
			}
			else
			{
				m_attempt_to_buy = null;
				m_answer = Reply.Canceled;
				deny();
			}
		});
	}

	private void PurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
	{
		// 購入した時の商品が、オファー商品ならば、リストから該当データを削除する
		// これしないで画面終了させると順番変わるので、商品店取得をやり直さずに
		// リストの順番をいじるだけで対処
		var offer = m_attempt_to_buy.offer;
		if( offer != null )
		{
			UserDataManager.RemoveCpShopOfferData( offer.uniq_id );
		}

		// Clearing the pending item and setting Purchased before Close makes OnClosed report a
		// purchase.
		m_attempt_to_buy = null;
		m_answer = Reply.Purchased;

		Close();
	}

	private void PurchaseFailed( InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception )
	{
		// The pending item is cleared first, so the shop accepts new clicks whether or not a
		// dialog follows.
		m_attempt_to_buy = null;
		m_answer = Reply.Canceled;

		// Codes 3000 and 3001 show the exception text and, once acknowledged, update the product
		// list through CloseProduct and close the shop. Any other code shows the generic
		// incomplete dialog and leaves the shop open.
		if (error_code == 3000 || error_code == 3001)
		{
			DialogMessage.Open(DialogBase.Type.Confirm,
				exception.Message,
				Localization.Get("GOPAY_PURCHASE_TITLE"),
				Localization.Get("DIALOG_BUTTON_OK"),
				string.Empty,
				null,
				(WindowResponse.Reply rep) =>
				{
					CloseProduct(tinfo);
				});
		}
		else
		{
			DialogMessage.Open(DIALOG_KIND.SHOP_PURCHASE_UNCOMPLETE, null, null);
		}
	}

	private void CloseProduct(InAppPurchase.TransactionInfo? tinfo)
	{
		// アイテムプラを中で決めているが、今の形式だと尻尾の商品タイプがわからない
		List<InAppPurchaseControl.ProductInfo> l = new List<InAppPurchaseControl.ProductInfo>();
		// Fetches the current product list and takes the first entry whose id matches the
		// transaction's product.
		if (InAppPurchaseControl.Instance != null)
		{
			InAppPurchaseControl.Instance.GetProductInfo(ref l);
		}

		InAppPurchaseControl.ProductInfo cur_prod = null;

		foreach (InAppPurchaseControl.ProductInfo info in l)
		{
			if (info.productID == tinfo.Value.productID)
			{
				cur_prod = info;
				break;
			}
		}

		// おまけの折り畳み
		if (cur_prod.prizes != null && 0 < cur_prod.prizes.Length && cur_prod.prizeAddType != 1)
		{

			// おまけは購入したら消えるぞ
			InAppPurchaseControl.Instance.RemoveProductOmake(cur_prod.productID);
		}

		// 今の所、今回１回キャンペーンというのは、確認の印に１−３をスロットに入れる仕組みだったので、
		// プロダクトの購入回数がイクセプションのものを返していない
		if (cur_prod.limitedItem != null && cur_prod.limitedItem.is_first_only == 1)
		{
			// A first-only product removes its whole group by group_id and invalidates badge 32.
			InAppPurchaseControl.Instance.RemoveProduct(cur_prod.group_id);

			UserDataManager.InvalidateBadge(32);
		}

		// アイテムプラとかも折り畳みだけど仕様確認だったら折り畳まずに消す
		if (cur_prod.shopItemType == (int)CpShopItemDef.ITEM_PACK && cur_prod.prizeAddType != 1)
		{
			// Item packs are removed by product id unless prizeAddType is 1, the same condition as
			// the bonus removal above.
			InAppPurchaseControl.Instance.RemoveProduct(cur_prod.productID);
		}

		// マンスリーカードは削除する
		if (cur_prod.shopItemType == (int)CpShopItemDef.MONTHLY_CARD)
		{
			InAppPurchaseControl.Instance.RemoveProduct(cur_prod.productID);
		}

		// Close runs with m_answer still Canceled from PurchaseFailed.
		Close();
	}

	public void SetEvent(Action opend, Action<Reply> closed)
	{
		m_opened = opend;
		m_closed = closed;
	}

	/// <summary>
	/// Click event on 特商法
	/// </summary>
	/// <param name="go"></param>
	void OnClick_Tokushou(GameObject go)
	{
		// Shows the legal-notice web view; the view's own close button hides it again.
		SeManager.PlayOpenWindow();
		m_tokushou_webview.gameObject.SetActive(true);
	}

	/// <summary>
	/// 通常CP買う時に、sv側から有効期間ぶんの情報が送られてこないので、キャッシュしてる値で対応
	/// </summary>
	private List<Shop.ShopItem> GetIapLineupData()
	{
		// Returns an empty list until the purchase control is prepared, so a shop opened before
		// then shows no store items.
		if (SingletonBase< InAppPurchaseControl>.Instance.IsPrepared() == false)
		{
			return new List<Shop.ShopItem>();    // まだ初期化が終わっていない
		}

		List<InAppPurchaseControl.ProductInfo> campaign_list = new List<InAppPurchaseControl.ProductInfo>();
		SingletonBase< InAppPurchaseControl>.Instance.GetProductInfo(ref campaign_list);

		List<InAppPurchaseControl.ProductInfo> offer_list = new List<InAppPurchaseControl.ProductInfo>();

		List<Shop.ShopItem> datalist = new List<Shop.ShopItem>(campaign_list.Count);

		for (int i = 0; i < campaign_list.Count; ++i)
		{
			var info = campaign_list[i];
			// 通常 CP
			// オファー CP は、コードが載った時のみ入ってくる指定アイテムのデータで更新する
			// ショップのオファー商品購入中は、後で少数例外処理を行いたいので、オファー情報だけ退避
			if (info.shopItemType == (int)CpShopItemDef.SHOP_OFFER)
			{
				// SHOP_OFFER products are held back here and become items only when a user offer
				// below refers to them.
				offer_list.Add(info);
			}
			else
			{
				var item = CreateShopItemWork(info, null);
				datalist.Add(item);
			}
		}

		// Each user offer is matched by product id against the held-back products. Unconfirmed
		// offers are skipped, an offer whose product is not in the list adds nothing, and two
		// offers on one product give two items.
		foreach (var offer in UserDataManager.CpShopOffer.Values)
		{

			foreach (var info in offer_list)
			{
				// 商品データを見てないと心細いので、IDを確認、ただ、前の作りがいまいちよくわからなくて、お返しリデテウェアするのもかっこ悪いので
				// offer_listの入っているもののみからオファー商品をつくるという、後付けの設計というか凶悪仕様
				if (info.productID != offer.product_id)
				{
					// IDが違うのでスキップ
					continue;
				}

				// 未確認のものはお店に並べない
				if (offer.confirmed == 0)
				{
					continue;
				}

				var item = CreateShopItemWork(info, offer);
				datalist.Add(item);
			}
		}

		// 生成したリストを返す
		return datalist;
	}

	/// <summary>
	/// 共通部分を切り出してみるテスト、ショップ指定だった場合は、対象のオファー商品を埋め込むことと、表示期限付きのラベルをつけること
	/// オファーといっても、金額買わせるための間の料、オファー情報は取ってくる
	/// </summary>
	/// <param name="info"></param>
	/// <param name="offer_item"></param>
	/// <returns></returns>
	Shop.ShopItem CreateShopItemWork(InAppPurchaseControl.ProductInfo info, SvUserCpShopOfferItem offer_item)
	{
		// Copies the store product into a new ShopItem, keeping the default image when the product
		// names none.
		Shop.ShopItem item = new Shop.ShopItem();

		if (string.IsNullOrEmpty(info.price)
			|| info.price == "\0")
		{
			item.price = "￥0\n(ストア非接続)";
		}
		else
		{
			item.price = info.price;
		}
		item.num_free = info.cpFree;
		item.num_pay = info.cpBuy;
		item.name = info.name;
		item.product_id = info.productID;
		item.type = (CpShopItemDef)info.shopItemType;
		item.limited_item = info.limitedItem;
		item.prizes = info.prizes;
		item.priority = info.priority;
		item.display_shop = info.display_shop;

		if (string.IsNullOrEmpty(info.img_name) == false)
		{
			item.img_name = info.img_name;
		}

		// オファー情報が引数で渡されているなら、有効か確認して適用
		if (offer_item != null)
		{
			// The offer is attached even once expired, so ProcessBuy still sends its uniq_id. Only
			// an offer with now <= expire_time is forced visible and given the offer image,
			// priority -1 and a limited_item carrying the time-left text. For example, expire_time
			// 5000 with now 4400 passes 600 to GetTimeLeftMessage.
			item.offer = offer_item;
			long now = TimeManager.CurrentTime;
			if (info.productID == item.product_id
			   && now <= offer_item.expire_time)
			{
				item.display_shop = true;
				item.img_name = offer_item.shop_img_name;
				item.priority = -1;

				// 残り情報をつくって、たす
				SvCpShopItemLimited limit = new SvCpShopItemLimited();
				limit.is_first_only = 1;	// 私の中では購入できる情報は１−３にしてるので
		
				// 今のままだと服ダサいのでたす
				long time = offer_item.expire_time - now;
				limit.message = CommonUtil.GetTimeLeftMessage(time);
				item.limited_item = limit;
			}

		}
		return item;
	}

	private List<Shop.ShopItem> GetDebugLineup()
	{
		// Six fixed CP entries with prices in different currency formats; the last uses the
		// localized NOAH label as its price but is still typed CP.
		Shop.ShopItem[] datalist = new Shop.ShopItem[6];

		datalist[0] = new Shop.ShopItem();
		datalist[0].price = "￥1,000";
		datalist[0].num_pay = 5000;
		datalist[0].num_free = 50;
		datalist[0].type = CpShopItemDef.CP;

		datalist[1] = new Shop.ShopItem();
		datalist[1].price = "$1.00";
		datalist[1].num_pay = 5000;
		datalist[1].num_free = 50;
		datalist[1].type = CpShopItemDef.CP;

		datalist[2] = new Shop.ShopItem();
		datalist[2].price = "₩10,000";
		datalist[2].num_pay = 5000;
		datalist[2].num_free = 50;
		datalist[2].type = CpShopItemDef.CP;

		datalist[3] = new Shop.ShopItem();
		datalist[3].price = "€1.00";
		datalist[3].num_pay = 5000;
		datalist[3].num_free = 50;
		datalist[3].type = CpShopItemDef.CP;

		datalist[4] = new Shop.ShopItem();
		datalist[4].price = "￡1.00";
		datalist[4].num_pay = 5000;
		datalist[4].num_free = 50;
		datalist[4].type = CpShopItemDef.CP;

		// NOAH
		datalist[5] = new Shop.ShopItem();
		datalist[5].price = Localization.Get("SHOP_NOAH_ITEM");
		datalist[5].num_pay = 100000;
		datalist[5].num_free = 50;
		datalist[5].type = CpShopItemDef.CP;

		return new List<Shop.ShopItem>(datalist);
	}

	private void BuildLineupData()
	{
		// Rebuilt from scratch on each call. Store items and confirmed offers come first, then the
		// NOAH_OFFER entry if the handler is enabled and reports an offer.
		m_items = new List<Shop.ShopItem>();

		// IAP
		m_items.AddRange(GetIapLineupData()); 

		// NOAH
		if (NoahHandler.Instance && NoahHandler.Instance.enabled && NoahUnity.Noah.Instance.GetOfferFlag())
		{
			var noah_item = new Shop.ShopItem();
			noah_item.price = Localization.Get("SHOP_NOAH_ITEM");
			noah_item.type = CpShopItemDef.NOAH_OFFER;
			noah_item.priority = 999;
			noah_item.display_shop = true;
			m_items.Add(noah_item);
		}

		// Sorts ascending by priority, so priorities 3, -1 and 999 end up as -1, 3, 999. List.Sort
		// is not stable, so items with equal priority may change order.
		m_items.Sort( delegate( Shop.ShopItem a, Shop.ShopItem b )
		{
			if( a == null || b == null )
			{
				return 0;
			}

			return a.priority - b.priority;

		});
	}

	/// <summary>
	/// 施設画面を開く
	/// </summary>
	public static ShopWindow Open(System.Action opened, System.Action<Reply> closed)
	{
		string path = "Assets/Resources/Prefabs/Interfaces/Shop/shop_window.prefab";

		var window = (ShopWindow)FullWindowBase.CreateContentAndFullWindow(path, PANEL_TYPE.UI_DIALOG);
		// SetEvent runs before Open so OnOpened finds the opened callback, and SetDelegate is
		// called last, after the full window is activated.
		window.SetEvent(opened, closed);
		window.Open();
		window.SetActiveFullWindow(true);
		window.SetDelegate();
		return window;
	}
}
