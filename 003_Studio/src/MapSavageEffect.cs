/*
 * Reveals hidden enemies under the fog. With instant, the fog root is deactivated and the callback
 * runs at once. Otherwise the child tweens are enabled, and when the first one finishes it runs
 * the callback and shows the treasure, which OnDisable hides again.
 */
using System;
using UnityEngine;

// 敵隠し海域エフェクト
public class MapSavageEffect : MapObjectEffectBase
{
	// 霧ユニット
	public Transform	m_fog_root;

	public override void EnableObject( bool instant, Action callback )
	{	// 表示・非表示の制御
		if( instant )
		{
			m_fog_root.gameObject.SetActive( false );
			if( callback != null ){ callback(); }
		}
		else
		{
			bool first = true;
			foreach( UITweener tweener in m_fog_root.GetComponentsInChildren<UITweener>() )
			{
				tweener.enabled = true;
				if( first )
				{
					tweener.onFinished.Add( new EventDelegate(()=>
					{
					    if( callback != null ){ callback(); }
						//隠し敵の出現が終わったら、発見ボックスも出現させる
						MapMain.Instance.m_map_func.SetTreasure( true );
					}));
					first = false;
				}
			}
		}
	}

	//非アクティブになった時は元に戻す
	private void OnDisable()
	{
		MapMain.Instance.m_map_func.SetTreasure( false );
	}
}
