/*
 * Drives purchase setup as a chain of per-frame steps held in m_Proc.Func. Init waits for enough
 * tutorial progress and starts InAppPurchaseControl, and WaitInit polls until it is prepared.
 * CheckUnprocessedTransaction then waits until no native transaction is left. Only then does
 * IsPurchaseReady become true and the chain stop.
 */
using UnityEngine;
using System;

/// <summary>
/// In app purchase init main.
/// </summary>
public class InAppPurchaseInitMain : SingletonBase< InAppPurchaseInitMain >
{
	/// <summary>
	/// シーケンス実行用 Procedure 
	/// </summary>
	private Procedure m_Proc = new Procedure();

	/// <summary>
	/// IAP が使用可能になっているかどうか
	/// </summary>
	/// <value><c>true</c> if is purchase ready; otherwise, <c>false</c>.</value>
	public bool IsPurchaseReady { get; set; }

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		m_Proc.Func = Init;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		m_Proc.Execute();
	}

	/// <summary>
	/// Ons the singleton awake.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		IsPurchaseReady = false;
	}

	/// <summary>
	/// Ons the singleton destroy.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
	}

	/// <summary>
	/// Sends the complete fadein.
	/// </summary>
	private void SendCompleteFadein()
	{
	}

	/// <summary>
	/// Sends the complete connect.
	/// </summary>
	private void SendCompleteConnect()
	{
	}

	/// <summary>
	/// Sends the complete asset bundle.
	/// </summary>
	private void SendCompleteAssetBundle()
	{
	}

	/// <summary>
	/// Sends the complete fadeout.
	/// </summary>
	private void SendCompleteFadeout()
	{
	}

	/// <summary>
	/// Sends the message back.
	/// </summary>
	private void SendMessageBack()
	{
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Init()
	{
		// Returns without changing Func, so this same step stays current until intro_progress
		// reaches 15.
		if ( SingletonBase<LoginMain>.Instance.tutorialData.intro_progress < 15 )
		{
			return;
		}
		
		SingletonBase< InAppPurchaseControl >.Instance.StartInitialize();

		// 処理終了を待つ
		m_Proc.Func = WaitInit;
	}

	/// <summary>
	/// Waits the init.
	/// </summary>
	void WaitInit()
	{
		if( SingletonBase< InAppPurchaseControl >.Instance.IsPrepared() )
		{
			m_Proc.Func = CheckUnprocessedTransaction;
		}
	}

	/// <summary>
	/// Checks the unprocessed transaction.
	/// </summary>
	void CheckUnprocessedTransaction()
	{
		// GetTransactionNum is unsigned, so this waits for exactly zero, while the controller's
		// MAIN state works off the pending ones.
		if( SingletonBase< InAppPurchaseControl >.Instance.GetTransactionNum() <= 0 )
		{
			IsPurchaseReady = true;
			m_Proc.Func = null;
		}
	}
}
