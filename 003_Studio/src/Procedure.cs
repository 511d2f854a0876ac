using System;

/// <summary>
/// Procedure の概要の説明です
/// Procedure クラス
/// </summary>
public class Procedure
{
    //処理
	private Action m_Func = null;
    //Debug用 Verbose出力YESかNOか
	private bool m_Verbose = false;
	/// <summary>
	/// Procedure
	/// 処理設定用(NULLで初期化)
	/// </summary>
	public Procedure()
	{
		m_Func = null;
	}
	/// <summary>
	/// Procedure
	/// 処理設定用
	/// </summary>
	/// <param name="f">Mixin 処理</param>
	public Procedure(Action f)
	{
		m_Func = f;
	}
	/// <summary>
	/// Func プロパティ
	/// 単にセットするのではなく、Verbose出力してからセットする
	/// </summary>
	public Action Func
	{
		set
		{
			VerbosePrint(value);
			m_Func = value;
		}
		get
		{
			return m_Func;
		}
	}
	/// <summary>
	/// FuncExec プロパティ
	/// 代入と同時に実行する
	/// </summary>
	public Action FuncExec
	{
		set
		{
			VerbosePrint(value);
			m_Func = value;
			// Assigning runs the action at once; it also stays stored, so Execute can run it
			// again.
			Execute();
		}
	}
	/// <summary>
	///  Verboseプロパティ
	/// </summary>
	public bool Verbose
	{
		get { return m_Verbose; }
		set { m_Verbose = value; }
	}
	/// <summary>
	/// デストラクタ
	/// 所有物無しにする
	/// </summary>
	~Procedure()
	{
		m_Func = null;
	}

	/// <summary>
	/// 格納した関数を実行する
	/// </summary>
	public void Execute()
	{
		// A null action makes Execute do nothing, so an empty Procedure may still be executed.
		if (m_Func != null)
		{
			m_Func();
		}
	}
	/// <summary>
	/// Verbose出力用(現在は何も出力しない)
	/// </summary>
	/// <param name="func">関数名、デリゲートの型を指定する。ほぼActionです</param>
	private void VerbosePrint(Delegate func)
	{
		if (Verbose)
		{
		}
	}
};
