/*
 * Scene controller for the guild screen. Awake starts the guild music. Start loads the main UI
 * frame and runs its Setup. The scene counts as loaded only once that UI exists and its background
 * texture is set. Leaving the scene stops sound effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// ギルドメイン
/// </summary>
public class GuildMain : SceneObject
{
	GuildUI m_ui_main;

	public override bool IsSceneLoadCompleted()
	{
		if (m_ui_main != null &&
			m_ui_main.m_guild_bg.mainTexture != null)
		{
			return true;
		}
		return false;
	}

	protected override void OnSingletonAwake()
	{
		BgmManager.StartScene( "guild" );
	}

	protected override void OnSingletonDestroy()
	{
		SeManager.StopSE();

		// Only when asset bundle caching is off is SimGround marked for destruction on scene
		// change.
		if( !AssetBundleManager.EnableCache )
		{
			SimGround.EnableDestoryWhenChangeScene();
		}

		base.OnSingletonDestroy();
	}

	public override void OnRebootTransition()
	{
		SimGround.EnableDestoryWhenChangeScene();
	}

	IEnumerator Start()
	{
		// UIのロードを行う
		string prefab = "Assets/Resources/Prefabs/Interfaces/Guild/guild_main_frame.prefab";
		GameObject obj = UIManager.Create(prefab);
		m_ui_main = obj.GetComponent<GuildUI>();
		m_ui_main.Setup();

		// Waits one frame so child contents can initialize before the coroutine ends.
		yield return null;	// 子のContentが生成初期化に到達するまで進める
	}

}
