/*
 * Runs in-app purchasing as a per-frame state machine on a singleton. Start parks it in WAIT, and
 * StartInitialize moves it to INIT. Update then requests the server product list, registers those
 * ids with the native InAppPurchase layer, polls until store data arrives and enters MAIN.
 * SelectProduct asks the server first and may route through a parental or age prompt before the
 * native purchase opens. Store results arrive through the Message methods: finished or restored
 * ids are queued, and MAIN sends one receipt per frame to the server, finishing the transaction on
 * success. m_waitPurchase blocks new purchases and is recomputed from the queue length whenever a
 * step ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// InAppPurchase.
/// </summary>
public class InAppPurchaseControl : SingletonBase<InAppPurchaseControl>
{
	/// <summary>
	/// The connector.
	/// </summary>
	protected ConnectBase m_connector = new ConnectBase ();

	/// <summary>
	/// The monthly card dead line.
	/// </summary>
	protected long m_monthlyCardDeadLine;

	/// <summary>
	/// The offer item uid.
	/// </summary>
	private long m_offer_item_uid;

	/// <summary>
	/// Gets the monthly card dead line.
	/// </summary>
	/// <returns>The monthly card dead line.</returns>
	public long GetMonthlyCardDeadLine
	{
		get
		{
			return m_monthlyCardDeadLine;
		}
	}

	#region internal state

	/// <summary>
	/// State.
	/// </summary>
	protected enum State
	{
		/// <summary>
		/// Idle state set by Start; Update does nothing here until StartInitialize switches to
		/// INIT.
		/// </summary>
		WAIT,
		/// <summary>
		/// Left on the next frame for GET_PRODUCT as the product list request goes out; ERROR
		/// returns here while never prepared, which repeats the request.
		/// </summary>
		INIT,
		/// <summary>
		/// Waits for productList_dlgt, whose success path reaches SETUP through
		/// InitInAppPurchase_Core.
		/// </summary>
		GET_PRODUCT,
		/// <summary>
		/// Polled each frame until the native layer reports the product data downloaded.
		/// </summary>
		SETUP,
		/// <summary>
		/// Ready state; each frame takes at most one queued transaction id.
		/// </summary>
		MAIN,
		/// <summary>
		/// Waits for the server's answer to the receipt sent by startCpBuy.
		/// </summary>
		CHECK_RECEIPT,
		/// <summary>
		/// Left on the next frame: back to INIT if never prepared, otherwise to MAIN.
		/// </summary>
		ERROR
	}

	/// <summary>
	/// The m_prepared.
	/// </summary>
	protected bool m_prepared;

	/// <summary>
	/// The m_wait purchase.
	/// </summary>
	protected bool m_waitPurchase;

	/// <summary>
	/// The m_is present box sequence.
	/// </summary>
	protected bool m_isPresentBoxSequence;

	/// <summary>
	/// The m_state.
	/// </summary>
	protected State m_state;

	/// <summary>
	/// The m_product list.
	/// </summary>
	protected IapCpProductListResponse m_productList;

	/// <summary>
	/// The m_product info.
	/// </summary>
	protected InAppPurchase.ProductInfo[] m_productInfo;

	/// <summary>
	/// The m_transaction info.
	/// </summary>
	protected InAppPurchase.TransactionInfo m_transactionInfo;

	/// <summary>
	/// The m_pending transaction queue.
	/// </summary>
	protected Queue<string> m_purchasedQueue;

	/// <summary>
	/// The m_left transaction list.
	/// </summary>
	protected List<string> m_leftTransactionList;
	#endregion // internal state

	#region delegates

	/// <summary>
	/// Success delegate.
	/// </summary>
	public delegate void SuccessDelegate( InAppPurchase.TransactionInfo? tinfo, int cp ,int destination );

	/// <summary>
	/// Error delegate.
	/// </summary>
	public delegate void ErrorDelegate( InAppPurchase.TransactionInfo? tinfo, int error_code, System.Exception exception );

	/// <summary>
	/// Confirm delegate.
	/// </summary>
	public delegate void ConfirmDelegate( InAppPurchase.ProductInfo pinfo, string uniq_id, ConfirmAcceptDelegate acceptDlgt, ConfirmDenyDelegate denyDlgt );

	/// <summary>
	/// Confirm accept delegate.
	/// </summary>
	public delegate void ConfirmAcceptDelegate( string uniq_id );

	/// <summary>
	/// Confirm deny delegate.
	/// </summary>
	public delegate void ConfirmDenyDelegate( string uniq_id );

	/// <summary>
	/// Redist age delegate.
	/// </summary>
	public delegate void RedistAgeDelegate( RedistAgeAcceptDelegate acceptDlgt, RedistAgeDenyDelegate denyDlgt );

	/// <summary>
	/// Redist age accept delegate.
	/// </summary>
	public delegate void RedistAgeAcceptDelegate( int year, int month, System.Action< bool, ServerWebResponse > dlgt );

	/// <summary>
	/// Redist age deny delegate.
	/// </summary>
	public delegate void RedistAgeDenyDelegate();

	/// <summary>
	/// The m_success dlgt.
	/// </summary>
	protected SuccessDelegate m_successDlgt;

	/// <summary>
	/// The m_error dlgt.
	/// </summary>
	protected ErrorDelegate m_errorDlgt;

	/// <summary>
	/// The m_confirm dlgt.
	/// </summary>
	protected ConfirmDelegate m_confirmDlgt;

	/// <summary>
	/// The m_regist age dlgt.
	/// </summary>
	protected RedistAgeDelegate m_registAgeDlgt;
	#endregion // delegates

	#region properties

	/// <summary>
	/// Gets or sets the purchase success delegate.
	/// </summary>
	/// <value>The purchase success delegate.</value>
	public SuccessDelegate PurchaseSuccessDelegate
	{
		get
		{
			return m_successDlgt;
		}
		set
		{
			m_successDlgt = value;
		}
	}

	/// <summary>
	/// Gets or sets the purchase failure delegate.
	/// </summary>
	/// <value>The purchase failure delegate.</value>
	public ErrorDelegate PurchaseFailureDelegate
	{
		get
		{
			return m_errorDlgt;
		}
		set
		{
			m_errorDlgt = value;
		}
	}

	/// <summary>
	/// Gets or sets the confirm purchase delegate.
	/// </summary>
	/// <value>The confirm purchase delegate.</value>
	public ConfirmDelegate ConfirmPurchaseDelegate
	{
		get
		{
			return m_confirmDlgt;
		}
		set
		{
			m_confirmDlgt = value;
		}
	}

	/// <summary>
	/// Gets or sets the purchase redist age delegate.
	/// </summary>
	/// <value>The purchase redist age delegate.</value>
	public RedistAgeDelegate PurchaseRedistAgeDelegate
	{
		get
		{
			return m_registAgeDlgt;
		}
		set
		{
			m_registAgeDlgt = value;
		}
	}
	#endregion // properties

	#region MonoBehaviour function
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		changeState( State.WAIT );

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		switch( m_state )
		{
		case State.WAIT:
			break;
		case State.INIT:
			changeState( State.GET_PRODUCT );
			startGetProduct();
			break;
		case State.GET_PRODUCT:
			break;
		case State.SETUP:

			// Fills m_productInfo in the order of the server's product_list, one native lookup per
			// id. GetProductInfo later joins the two by id, so entries removed from product_list
			// afterwards are skipped.
			if (InAppPurchase.IsProductsDownloaded()) {

				m_productInfo = new InAppPurchase.ProductInfo[ m_productList.product_list.Length ];
				for( int i = 0; i < m_productList.product_list.Length; ++i )
				{
					InAppPurchase.GetProductInfo( m_productList.product_list[ i ].product_id, ref m_productInfo[ i ] );
				}
				// Store transactions pending at startup are queued before m_prepared is set, so
				// MAIN handles them first, and startCpBuy sends them with sequence number 1
				// through m_leftTransactionList.
				InsertIncompleteTransaction();
				m_prepared = true;
				changeState( State.MAIN );
			}

			break;
		case State.MAIN:
			checkPurchasedQueue();
			break;
		case State.CHECK_RECEIPT:
			break;
		case State.ERROR:
			if( !IsPrepared() )
			{
				changeState( State.INIT );
			}
			else
			{
				changeState( State.MAIN );
			}

			// Every pass through ERROR restores m_isPresentBoxSequence, so the next receipt sent
			// carries sequence number 1.
			m_isPresentBoxSequence = true;

			break;
		}
	}
	#endregion // MonoBehaviour function

	/// <summary>
	/// Starts the initialize.
	/// </summary>
	public void StartInitialize()
	{
		// Clearing m_prepared lets InitInAppPurchase_Core run again and SETUP rebuild
		// m_productInfo; the next Update picks up INIT.
		m_prepared = false;
		m_isPresentBoxSequence = true;
		changeState( State.INIT );
	}

	/// <summary>
	/// Restart this instance.
	/// </summary>
	public void Restart()
	{
		// Leaves m_state alone; it only restores the flag and releases the purchase lock when
		// nothing is queued.
		m_isPresentBoxSequence = true;
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Determines whether this instance is prepared.
	/// </summary>
	/// <returns><c>true</c> if this instance is prepared; otherwise, <c>false</c>.</returns>
	public bool IsPrepared()
	{
		return m_prepared;
	}

	/// <summary>
	/// Determines whether this instance is waiting for purchase.
	/// </summary>
	/// <returns><c>true</c> if this instance is waiting for purchase; otherwise, <c>false</c>.</returns>
	public bool IsWaitingForPurchase()
	{
		return m_waitPurchase;
	}

	/// <summary>
	/// Determines whether this instance can make payments.
	/// </summary>
	/// <returns><c>true</c> if this instance can make payments; otherwise, <c>false</c>.</returns>
	public bool CanMakePayments()
	{
		return InAppPurchase.CanMakePayments();
	}

	/// <summary>
	/// Gets the transaction num.
	/// </summary>
	/// <returns>The transaction num.</returns>
	public uint GetTransactionNum()
	{
		return InAppPurchase.GetTransactionNum();
	}

	/// <summary>
	/// Requests the products data external.
	/// </summary>
	public void RequestProductsDataExternal()
	{
		// Has no effect once prepared or before the product list has arrived, because
		// InitInAppPurchase_Core checks both.
		InitInAppPurchase_Core();
	}

	/// <summary>
	/// Removes the product omake.
	/// </summary>
	/// <param name="productID">Product I.</param>
	public void RemoveProductOmake( string productID )
	{
		// Empties the prizes of the first server entry with this id; GetProductInfo copies prizes
		// from that entry, so later lists show none for it.
		SvProductID product = System.Array.Find(m_productList.product_list, (SvProductID t) => t.product_id == productID);
		product.prizes = new SvCpPrizepackData[0];
		return;
	}

	/// <summary>
	/// Removes the product.
	/// </summary>
	/// <param name="groupId">Group Id.</param>
	public void RemoveProduct( int groupId )
	{
		// Rebuilds product_list without every entry of this group. m_productInfo is untouched, and
		// GetProductInfo then drops those ids because the lookup finds no server entry.
		List<SvProductID> newProductList = new List<SvProductID> (m_productList.product_list);
		newProductList.RemoveAll ((SvProductID i) => i.group_id == groupId);
		m_productList.product_list = newProductList.ToArray ();
	}

	/// <summary>
	/// Removes the product.
	/// </summary>
	/// <param name="productID">Product I.</param>
	public void RemoveProduct( string productID )
	{
		// The same rebuild keyed on product_id, removing every entry with that id.
		List<SvProductID> newProductList = new List<SvProductID> (m_productList.product_list);
		newProductList.RemoveAll ((SvProductID i) => i.product_id == productID);
		m_productList.product_list = newProductList.ToArray ();
	}

	/// <summary>
	/// Product info.
	/// </summary>
	public class ProductInfo 
	{
		/// <summary>
		/// The product I.
		/// </summary>
		public string productID;

		/// <summary>
		/// The name.
		/// </summary>
		public string name;

		/// <summary>
		/// The price.
		/// </summary>
		public string price;

		/// <summary>
		/// The currency.
		/// </summary>
		public string currency;

		/// <summary>
		/// The amount micros.
		/// </summary>
		public string amountMicros;

		/// <summary>
		/// The price number.
		/// </summary>
		public double price_num;

		/// <summary>
		/// The add cp.
		/// </summary>
		public int addCp;

		/// <summary>
		/// The cp buy.
		/// </summary>
		public int cpBuy;

		/// <summary>
		/// The cp free.
		/// </summary>
		public int cpFree;

		/// <summary>
		/// The name of the img.
		/// </summary>
		public string img_name;

		/// <summary>
		/// The limited item.
		/// </summary>
		public SvCpShopItemLimited limitedItem;

		/// <summary>
		/// The prizes.
		/// </summary>
		public SvCpPrizepackData[] prizes;

		/// <summary>
		/// The type of the prize add.
		/// </summary>
		public int prizeAddType;

		/// <summary>
		/// The type of the shop item.
		/// </summary>
		public int shopItemType;

		/// <summary>
		/// The priority.
		/// </summary>
		public int priority;

		/// <summary>
		/// The group identifier.
		/// </summary>
		public int group_id;

		/// <summary>
		/// The display shop.
		/// </summary>
		public bool display_shop;
	}

	/// <summary>
	/// Gets the product info.
	/// </summary>
	/// <param name="info">Info.</param>
	public void GetProductInfo( ref List<ProductInfo> info )
	{
		// The caller's list is cleared first, so it comes back empty while m_productInfo is still
		// null before SETUP finishes.
		info.Clear();
		if ( m_productInfo != null )
		{
			foreach ( InAppPurchase.ProductInfo pi in m_productInfo )
			{
				// An entry is offered only if the native store marked it valid and a server entry
				// with the same id still exists.
				if ( pi.valid )
				{
					SvProductID product = System.Array.Find(m_productList.product_list, (SvProductID t) => t.product_id == pi.productID);

					if ( product != null )
					{
						ProductInfo p = new ProductInfo();
						p.productID = pi.productID;
						p.name = product.item_name;
						// Price, currency and micros come from the store; name, cp amounts, image,
						// prizes and grouping come from the server entry.
						p.price = pi.price;
						p.amountMicros = pi.amountMicros;
						p.currency = pi.currency;
						p.price_num = pi.price_num;
						p.addCp = product.add_cp;
						p.cpBuy = product.cp_buy;
						p.cpFree = product.cp_free;
						p.img_name = product.img_name;
						p.limitedItem = product.limited_item;
						p.prizes = product.prizes;
						p.prizeAddType = product.prize_add_type;
						p.shopItemType = product.shopitem_type;
						p.priority = product.priority;
						p.group_id = product.group_id;
						// Only the value 1 counts as shown, so 0 or 2 both give false.
						p.display_shop = (product.display_shop == 1);
						info.Add( p );
					}
				}
			}
		}
	}

	/// <summary>
	/// Gets the product info.
	/// </summary>
	/// <param name="info">ref parameter to product info</param> 
	/// <param name="productID">Product I.</param>
	public void GetProductInfo( ref InAppPurchase.ProductInfo info, string productID )
	{
		// Marked invalid first, so an unknown id leaves the caller with valid false; a match
		// overwrites the whole value, and the first match wins.
		info.valid = false;
		for ( int i=0; i<m_productInfo.Length;++i )
		{
			if ( m_productInfo[i].productID == productID )
			{
				info = m_productInfo[ i ];
				break;
			}
		}
	}

	/// <summary>
	/// Selects the product.
	/// </summary>
	/// <returns><c>true</c>, if product was selected, <c>false</c> otherwise.</returns>
	/// <param name="product_id">Product identifier.</param>
	public bool SelectProduct( string product_id, long offer_item_uid )
	{
		// Only one purchase may run at a time; m_waitPurchase stays set until
		// UpdateWaitPurchaseState finds the queue empty at the end of a step.
		if( IsWaitingForPurchase() )
		{
			return false;
		}
		
		m_waitPurchase = true;
		// A purchase begun here later sends sequence number 0 with its receipt, unless its id is
		// in m_leftTransactionList or some step restores the flag first.
		m_isPresentBoxSequence = false;

		m_offer_item_uid = offer_item_uid;

		LoginUtil.LoginInfo l = new LoginUtil.LoginInfo( string.Empty, 1 );
		// The server is asked to start the purchase before the native store is touched; its reply
		// decides in startPurchaseGoogle_dlgt whether confirmation is needed.
		m_connector.Request( GoogleStartIapPurchaseGoogleRequest.Create( l.language, l.platform_id, l.store_id, product_id, offer_item_uid),
		                  startPurchaseGoogle_dlgt, false, true,
		                  startPurchase_ErrHandler );

		// True only means the start request was sent; the outcome arrives through the success or
		// error delegates.
		return true;
	}

	/// <summary>
	/// Starts the purchase google_dlgt.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="res">Res.</param>
	private void startPurchaseGoogle_dlgt( bool success, ServerWebResponse res )
	{
		if( success  
		    && res.IsSuccess() )
		{
			GoogleStartIapPurchaseGoogleResponse rcv = res as GoogleStartIapPurchaseGoogleResponse;
			// A nonzero need_parental_confirm routes through the confirm delegate; otherwise
			// item_id and uniq_id from the server open the native purchase directly.
			startPurchaseCommon( rcv.need_parental_confirm != 0,
			                    rcv.item_id,
			                    rcv.uniq_id );
		}
		else if( res.res_code == 50208 )
		{
			// For response code 50208 the age registration delegate, if set, gets the accept and
			// deny callbacks. startPurchase_ErrHandler returns true for this code and reports
			// nothing, so this branch is where it is acted on.
			if( m_registAgeDlgt != null )
			{
				m_registAgeDlgt( ConfirmRegistAgeAccepted, ConfirmRedistAgeDenied );
			}

			// Releases the lock while the age prompt is open (unless transactions are queued), so
			// a later SelectProduct can start over.
			UpdateWaitPurchaseState();
		}
	}

	/// <summary>
	/// Starts the purchase common.
	/// </summary>
	/// <param name="need_parental_confirm">If set to <c>true</c> need parental confirm.</param>
	/// <param name="item_id">Item identifier.</param>
	/// <param name="uniq_id">Uniq identifier.</param>
	private void startPurchaseCommon( bool need_parental_confirm,
	                                 string item_id,
	                                 string uniq_id )
	{
		if( need_parental_confirm )
		{
			if( m_confirmDlgt != null )
			{
				// Store data for the confirm prompt; an unknown item_id gives the prompt an entry
				// with valid false.
				InAppPurchase.ProductInfo pinfo = new InAppPurchase.ProductInfo();
				GetProductInfo( ref pinfo, item_id ); 

				m_confirmDlgt( pinfo,
				              uniq_id,
				              ConfirmUnderAgeAccepted,
				              ConfirmUnderAgeDenied );
			}
			else
			{
				// Without a confirm handler the attempt ends quietly: the flag is restored, the
				// lock recomputed and no error delegate fires.
				m_isPresentBoxSequence = true;
				UpdateWaitPurchaseState();
			}
		}
		else
		{
			// A false return from the native call is reported with ERRCODE_IAP_SELECTPRODUCT and
			// response code 0, and the lock is recomputed.
			if( !InAppPurchase.SelectProduct( item_id, uniq_id ) )
			{
				if( m_errorDlgt != null )
				{
					m_errorDlgt( null, 0, new InAppPurchaseException( InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT, string.Empty ) );
				}

				UpdateWaitPurchaseState();
			}
		}
	}

	/// <summary>
	/// Starts the purchase_ error handler.
	/// </summary>
	/// <returns>The purchase_ error handler.</returns>
	/// <param name="res">Res.</param>
	private bool startPurchase_ErrHandler( ServerWebResponse res )
	{
		// Returning true for 50208 leaves the age case to startPurchaseGoogle_dlgt; any other
		// failure is reported with the server's code and exception message and releases the lock.
		if( res.res_code == 50208 )
		{
			return true;
		}

		if( m_errorDlgt != null )
		{
			m_errorDlgt( null, res.res_code, new InAppPurchaseException( InAppPurchaseException.ERRCODE_IAP_STARTPURCHASE, res.exception.Message ) );
		}

		UpdateWaitPurchaseState();
		return false;
	}

	/// <summary>
	/// Raises the confirm accepted event.
	/// </summary>
	/// <param name="uniq_id">Uniq identifier.</param>
	private void ConfirmUnderAgeAccepted( string uniq_id )
	{
		// confirmPurchase_dlgt then opens the native purchase with the item and unique ids from
		// the reply.
		m_connector.Request( IapConfirmIapUnderAgeRequest.Create( uniq_id ),
		                  confirmPurchase_dlgt );
	}

	/// <summary>
	/// Raises the confirm denied event.
	/// </summary>
	/// <param name="uniq_id">Uniq identifier.</param>
	private void ConfirmUnderAgeDenied( string uniq_id )
	{
		// Denying ends the attempt the same way as denying the age prompt: flag restored, lock
		// recomputed, no error delegate.
		m_isPresentBoxSequence = true;
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Confirms the purchase_dlgt.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="res">Res.</param>
	private void confirmPurchase_dlgt( bool success, ServerWebResponse res )
	{
		// Mirrors the direct branch of startPurchaseCommon, using the ids the confirm reply
		// returns.
		if( success && res.IsSuccess() )
		{
			IapConfirmIapUnderAgeResponse rcv = res as IapConfirmIapUnderAgeResponse;
			if( !InAppPurchase.SelectProduct( rcv.item_id, rcv.uniq_id ) )
			{
				if( m_errorDlgt != null )
				{
					m_errorDlgt( null, 0, new InAppPurchaseException( InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT, string.Empty ) );
				}

				UpdateWaitPurchaseState();
			}
		}
	}

	/// <summary>
	/// Raises the confirm regist age accepted event.
	/// </summary>
	/// <param name="year">Year.</param>
	/// <param name="month">Month.</param>
	/// <param name="dlgt">Dlgt.</param>
	private void ConfirmRegistAgeAccepted( int year, int month, System.Action<bool, ServerWebResponse> dlgt )
	{
		// Sends the entered year and month; the caller's dlgt gets the reply, and no purchase is
		// retried from here.
		m_connector.Request( IapUserAgeChangeExecRequest.Create( year, month ),
		                  dlgt );
	}

	/// <summary>
	/// Raises the confirm regist age denied event.
	/// </summary>
	private void ConfirmRedistAgeDenied()
	{
		m_isPresentBoxSequence = true;
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Updates the product list message.
	/// </summary>
	protected void UpdateProductListMessage( string res )
	{
		// The incoming text is URL-escaped; for example a%20b becomes a b before the native
		// product list is updated.
		string s = WWW.UnEscapeURL( res );
		InAppPurchase.UpdateProductList( s );
	}

	/// <summary>
	/// Purchaseds the message.
	/// </summary>
	/// <param name="transaction_id">Transaction identifier.</param>
	protected void PurchasedMessage( string transaction_id )
	{
		// Only queued here; MAIN sends the receipt later, one id per frame.
		m_purchasedQueue.Enqueue( transaction_id );
	}

	/// <summary>
	/// Faileds the message.
	/// </summary>
	/// <param name="transaction_id">Transaction identifier.</param>
	protected void FailedMessage( string transaction_id )
	{
		// The transaction is finished and dropped from m_leftTransactionList before its info is
		// read and reported with ERRCODE_IAP_FAILEDMESSAGE.
		finishTransaction( transaction_id );
		if( m_errorDlgt != null )
		{
			InAppPurchase.TransactionInfo t = new InAppPurchase.TransactionInfo();
			InAppPurchase.GetTransactionInfo( transaction_id, ref t );
			m_errorDlgt( t, 0, new InAppPurchaseException( InAppPurchaseException.ERRCODE_IAP_FAILEDMESSAGE, string.Empty ) );
		}
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Restores the message.
	/// </summary>
	/// <param name="transaction_id">Transaction identifier.</param>
	protected void RestoreMessage( string transaction_id )
	{
		// Restored transactions take the same queue and server path as new purchases.
		m_purchasedQueue.Enqueue( transaction_id );
	}

	/// <summary>
	/// Deferreds the message.
	/// </summary>
	/// <param name="transaction_id">Transaction identifier.</param>
	protected void DeferredMessage( string transaction_id )
	{
		// Reported with ERRCODE_IAP_DEFERREDMESSAGE but neither finished nor queued; only the lock
		// is recomputed.
		if( m_errorDlgt != null )
		{
			InAppPurchase.TransactionInfo t = new InAppPurchase.TransactionInfo();
			InAppPurchase.GetTransactionInfo( transaction_id, ref t );
			m_errorDlgt( t, 0, new InAppPurchaseException( InAppPurchaseException.ERRCODE_IAP_DEFERREDMESSAGE, string.Empty ) );
		}
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <param name="st">St.</param>
	protected void changeState( State st )
	{
		Debug.Log("InAppPurchaseControl:change State " + st);
		m_state = st;
	}

	/// <summary>
	/// finds the left transaction I.
	/// </summary>
	/// <returns><c>true</c>, if lest transaction I was found, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	protected bool findLeftTransactionID( string id )
	{
		// Linear search by string equality over ids that were pending at startup and are not
		// finished yet.
		foreach( string s in m_leftTransactionList )
		{
			if( s == id )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts the get product.
	/// </summary>
	protected void startGetProduct()
	{
		LoginUtil.LoginInfo l = new LoginUtil.LoginInfo( string.Empty, 1 );
		// Two independent requests go out. The product list drives the state machine through
		// productList_dlgt or productList_ErrHandler, while the VIP data request uses its own
		// ConnectBase and callback.
		m_connector.Request( IapCpProductListRequest.Create( l.platform_id, l.store_id ),
		                  productList_dlgt, false, false,
		                  productList_ErrHandler );

		ConnectBase conn = new ConnectBase();
		conn.Request( GameGetGoVipDataRequest.Create(),
		             SimGoVipInfoWindow.CallbackUserVipData );

	}

	/// <summary>
	/// Products the list_dlgt.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="res">Res.</param>
	private void productList_dlgt( bool success, ServerWebResponse res )
	{
		if( success  
		    && res.IsSuccess() )
		{
			m_productList = res as IapCpProductListResponse;
			// Stored before InitInAppPurchase_Core, so the deadline updates even when that call is
			// skipped because m_prepared is already true.
			m_monthlyCardDeadLine = m_productList.monthly_card_deadline;
			InitInAppPurchase_Core();
		}
	}

	/// <summary>
	/// Inits the in app purchase_ core.
	/// </summary>
	private void InitInAppPurchase_Core()
	{
		// Needs both an unprepared controller and a received list; otherwise nothing is registered
		// and the state stays as it is.
		if( !m_prepared
		    && m_productList != null )
		{

			// The native layer is created with this GameObject's name before any product id is
			// added.
			InAppPurchase.Create( this.gameObject.name );
		
			foreach( SvProductID t in m_productList.product_list )
			{
				InAppPurchase.AddProductID( t.product_id );

				//限定商品の場合は、限定商品獲得フラグをクリア
				if( t.limited_item != null )
				{
					// For each first-only limited product, the flag value 32 is set in
					// new_badge_flags of a new UserData that is passed to
					// UserDataManager.SetUserData.
					if( t.limited_item.is_first_only == 1 )
					{
						UserData ud = new UserData();
						ud.new_badge_flags |= 32;
						UserDataManager.SetUserData( ud , false);
					}
				}
			}
			
			// SETUP then polls IsProductsDownloaded, so this state change is what starts the wait
			// for store data.
			InAppPurchase.RequestProductsData();

			changeState( State.SETUP );
		}
	}
	
	/// <summary>
	/// Products the list_ error handler.
	/// </summary>
	/// <returns>The list_ error handler.</returns>
	/// <param name="res">Res.</param>
	private bool productList_ErrHandler( ServerWebResponse res )
	{
		NetworkExceptionDialog.Request(
			NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
			res.exception,
			delegate() {
						// Runs only when the dialog button is pressed; ERROR then sends a
						// never-prepared controller back to INIT, which requests the list again.
						changeState( State.ERROR );
					},
					Localization.Get( "DIALOG_BUTTON_OK" ) );

		return true;
	}

	/// <summary>
	/// Starts the cp buy.
	/// </summary>
	protected void startCpBuy()
	{
		// The receipt's UTF-8 bytes are read back as ASCII, so each non-ASCII byte becomes '?'
		// before Base64 encoding. For example {"a":1} is sent as eyJhIjoxfQ==, and é becomes ??.
		string s = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.UTF8.GetBytes(m_transactionInfo.receipt));
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(s);
		string base64 = System.Convert.ToBase64String(bytes);
		
		LoginUtil.LoginInfo l = new LoginUtil.LoginInfo( string.Empty, 1 );
		int sequence_num = 0;

		// Sequence number 1 marks a receipt sent while m_isPresentBoxSequence is set, or one for a
		// transaction pending since startup; otherwise 0 is sent.
		if( m_isPresentBoxSequence ||
		   findLeftTransactionID( m_transactionInfo.transactionID ) )
		{
			sequence_num = 1;
		}
		string buid = BundleInfo.GetBundleIdentifier();
		// m_offer_item_uid is whatever the most recent SelectProduct stored, whichever transaction
		// is being completed.
		m_connector.Request( GoogleCompleteIapPurchaseGoogleRequest.Create( l.language,
		                                                                 l.platform_id,
		                                                                 l.store_id,
		                                                                 buid,
		                                                                 m_transactionInfo.transactionID,
		                                                                 base64,
		                                                                 sequence_num,
		                                                                 m_offer_item_uid),
		                  cpBuyGoogle_dlgt, false, false,
		                  cpBuy_ErrHandler );
	}

	/// <summary>
	/// finishs the transaction.
	/// </summary>
	/// <param name="id">Identifier.</param>
	protected void finishTransaction( string id )
	{
		// The native result is ignored; the id leaves m_leftTransactionList either way, and
		// List.Remove does nothing if it is absent.
		if( InAppPurchase.FinishTransaction( id ) )
		{
		}
		m_leftTransactionList.Remove( id );
	}

	/// <summary>
	/// Checks the purchased queue.
	/// </summary>
	protected void checkPurchasedQueue()
	{
		// Runs only in MAIN, and CHECK_RECEIPT holds the state until the server answers, so only
		// one receipt is in flight at a time.
		if( m_purchasedQueue.Count > 0 )
		{
			string id = m_purchasedQueue.Dequeue();
			m_transactionInfo = new InAppPurchase.TransactionInfo ();
			// If the native layer has no info for the id, the id is discarded and the state stays
			// MAIN.
			if( InAppPurchase.GetTransactionInfo( id, ref m_transactionInfo ) )
			{
				startCpBuy();
				changeState( State.CHECK_RECEIPT );
			}
		}
	}

	/// <summary>
	/// Cps the buy_dlgt.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	/// <param name="res">Res.</param>
	private void cpBuyGoogle_dlgt( bool success, ServerWebResponse res )
	{
		GoogleCompleteIapPurchaseGoogleResponse rcv =
			res as GoogleCompleteIapPurchaseGoogleResponse;
		
		// Success needs a transport success, a success response and stat 0. Any other stat moves
		// to ERROR without finishing the transaction.
		if( success  
		   && res.IsSuccess() 
		   && rcv.stat == 0 )
		{
			// Finished before the success delegate runs; handlers get the cp from the reply, and
			// destination is always 0 from here.
			finishTransaction( m_transactionInfo.transactionID );
			
			if( m_successDlgt != null )
			{
				m_successDlgt( m_transactionInfo, rcv.cp, 0 );
			}
			
			changeState( State.MAIN );
		}
		else
		{
			changeState( State.ERROR );
		}

		// On both paths the flag is restored and the lock recomputed, so SelectProduct is allowed
		// again once the queue is empty.
		m_isPresentBoxSequence = true;
		UpdateWaitPurchaseState();
	}
	
	/// <summary>
	/// Cps the buy_ error handler.
	/// </summary>
	/// <returns>The buy_ error handler.</returns>
	/// <param name="res">Res.</param>
	private bool cpBuy_ErrHandler( ServerWebResponse res )
	{
		// Response code 301 is the only error after which the transaction is finished; the state
		// is not changed in this handler.
		if( res.res_code == 301 )
		{
			finishTransaction( m_transactionInfo.transactionID );
		}
		
		if( m_errorDlgt != null )
		{
			m_errorDlgt( m_transactionInfo, res.res_code, res.exception );
		}

		m_isPresentBoxSequence = true;
		UpdateWaitPurchaseState();
		return false;
	}

	/// <summary>
	/// Insert incomplete transaction.
	/// </summary>
	private void InsertIncompleteTransaction()
	{
		uint max = InAppPurchase.GetTransactionNum();
		if( max > 0 )
		{
			// Every nonempty pending id is queued, and findLeftTransactionID keeps
			// m_leftTransactionList free of duplicates.
			for( int i = 0; i < max; ++i )
			{
				string id = InAppPurchase.GetTransactionID( i );
				
				if( !string.IsNullOrEmpty( id ) )
				{
					if( !findLeftTransactionID( id ) )
					{
						m_leftTransactionList.Add( id );
					}
					m_purchasedQueue.Enqueue( id );
				}
			}
		}
		// With anything queued, m_waitPurchase turns true here, so SelectProduct refuses new
		// purchases until these transactions are processed.
		UpdateWaitPurchaseState();
	}

	/// <summary>
	/// Updates the state of the wait purchase.
	/// </summary>
	private void UpdateWaitPurchaseState()
	{
		// The lock is derived rather than counted: it is true exactly while ids are queued.
		m_waitPurchase = ( m_purchasedQueue.Count > 0 );
	}

	/// <summary>
	/// Ons the singleton awake.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// Created here, so subclasses overriding OnSingletonAwake must call this base version, or
		// the queue and list stay null.
		m_purchasedQueue = new Queue<string>();
		m_leftTransactionList = new List<string>();
	}

	/// <summary>
	/// Ons the singleton destroy.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		// Tears down the native layer when the singleton is destroyed.
		InAppPurchase.Destroy();
	}

}

/// <summary>
/// In app purchase exception.
/// </summary>
class InAppPurchaseException : System.Exception
{
	/// <summary>
	/// Select Product 失敗
	/// </summary>
	public const int ERRCODE_IAP_SELECTPRODUCT = 1;
	/// <summary>
	/// Start Purchase 失敗
	/// </summary>
	public const int ERRCODE_IAP_STARTPURCHASE = 2;
	/// <summary>
	/// 失敗メッセージ
	/// </summary>
	public const int ERRCODE_IAP_FAILEDMESSAGE = 3;
	/// <summary>
	/// 保留メッセージ
	/// </summary>
	public const int ERRCODE_IAP_DEFERREDMESSAGE = 4;

	/// <summary>
	/// The error code.
	/// </summary>
	public int ErrorCode;

	/// <summary>
	/// Initializes a new instance of the <see cref="InAppPurchaseException"/> class.
	/// </summary>
	/// <param name="errorCode">Error code.</param>
	/// <param name="msg">Message.</param>
	public InAppPurchaseException( int errorCode, string msg )
		: base( msg )
	{
		// Holds one of the ERRCODE_IAP constants; the message goes to System.Exception.
		ErrorCode = errorCode;
	}
}
