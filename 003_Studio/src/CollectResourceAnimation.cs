using System;
using UnityEngine;

/// <summary>
/// リソース取得アニメーション用
/// </summary>
public class CollectResourceAnimation : MonoBehaviour
{
	#region Public_Method
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// アニメーションが再生し終わるまで待つ
		m_proc.Func = WaitPlayAnim;
	}

	/// <summary>
	/// 更新中
	/// </summary>
	void Update()
	{
		// Runs the current step of the procedure each frame; it stops once the step is set to
		// null.
		m_proc.Execute();
	}
	#endregion

	#region Private_Method
	/// <summary>
	/// アニメーションが再生し終わるまで待つ
	/// </summary>
	private void WaitPlayAnim()
	{	
		// アニメーションが再生中なら
		if(GetComponent<Animation>().isPlaying)
		{
			return;
		}

		// アニメーションが再生し終わったら破棄する
		Destroy(this.gameObject);
		// Clearing the step keeps it from running again before the destroy takes effect.
		m_proc.Func = null;
	}
	#endregion

	private Procedure m_proc = new Procedure();
}
