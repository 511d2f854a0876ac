/*
 * A tutorial phase that finishes on its first Update: Begin marks it done through ConfirmDialog
 * before calling base.Begin, and Update then calls End once base.Update has run.
 */
using UnityEngine;

/// <summary>
/// 移行フェイズ.
/// </summary>
public class TutorialDataTransfer : TutorialPhaseBase
{
	private bool is_done = false;

	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.None; } }
	public override TutorialType TutorialType {	get { return TutorialType.Intro; } }

	private void ConfirmDialog()
	{
		is_done = true;
	}
	
	public override void Begin(System.Action callbackDone)
	{
		ConfirmDialog();
		base.Begin( callbackDone );
	}
	
	public override void Update ()
	{
		base.Update ();

		if (is_done)
		{
			End ();
		}
	}

	/// <summary>
	/// Every reply ends with is_done set, except a successful transfer, which suspends the tutorial
	/// instead.
	/// </summary>
	private void OnDialogClosed(WindowResponse.Reply rep)
	{
		// （初期は "YES" なので移行に行く）
		switch (rep)
		{
			case WindowResponse.Reply.YES:
				DataTransferWindow.Open( b=>
				{
                    if( b )
					{
						// 移行に成功したら、チュートリアルを中断する
                        SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
					} else {
						// キャンセル時は初期化
						ConfirmDialog();
					}
                } );
			break;

			default:
				is_done = true;
			break;
		}
	}
}
