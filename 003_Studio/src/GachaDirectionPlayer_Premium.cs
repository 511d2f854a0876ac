/*
 * Plays the premium gacha result effect as a coroutine and reports its end. `Start` loads the
 * effect prefab once. `Play` gathers the unlock flags and runs `WaitDirection`, which fades to
 * black, swaps the screen UI for the effect, fades back while it plays, restores the UI and calls
 * the `SetEndEvent` callback. The back key stays locked from `Play` until the effect finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GachaDirectionPlayer_Premium : MonoBehaviour, IGachaDirectionPlayer, IGachaDirectionPlayer_Premium
{
	[SerializeField]
	private Transform		m_content_root_node;
	[SerializeField]
	private Transform		m_gacha_top;
	public	GameObject	m_direction_skip_button;
	public	Transform	m_direction_node;

	private GachaDirection_Premium m_direction			= null;
	private bool is_playing								= false;
	private event Action eventDirectionEnd;

	public bool IsPlaying
	{
		get
		{
			// Counts as playing while the effect is still loading, even when `is_playing` is not
			// set.
			return (	m_direction.IsLoading ||
						is_playing );
		}
	}

	private void Start()
	{
		InstantiateDirection();
	}

	protected void InstantiateDirection()
	{
		UnityEngine.Object asset = ResourceLoader.Load( "Assets/Resources/Prefabs/gacha_premium_direction.prefab" );
		GameObject go = (GameObject)SceneManager.Instantiate( asset );
		m_direction = go.GetComponent<GachaDirection_Premium>();
		m_direction.SetSkipButton(m_direction_skip_button);
	}

	public void Play(GameGachaExecResponse resp)
	{
		// 最初のデータのNewFlagを拾っておこう
		List<UserData> list = UserDataManager.GetUserDataPool();
		SvUnlockData[] new_flags = null;
		// `new_flags` stays null when the user data pool is empty.
		if(list != null && 0 < list.Count)
		{
			UserData ud = list[0];
			new_flags = ud.unlocks;
		}

		this.Play( resp.heroes , new_flags );
	}

	public void Play(SvUserHeroData[] heroes, SvUnlockData[] new_flags)
	{
		is_playing = true;
		StaticManager.LockBackKey();
		StartCoroutine( WaitDirection( heroes , new_flags ) );
	}

	private void SwitchDirectionUIVisible(bool show_direction)
	{
		this.m_direction_node	.gameObject.SetActive( show_direction );
		this.m_gacha_top		.gameObject.SetActive( !show_direction );
		this.m_content_root_node.gameObject.SetActive( !show_direction );
	}

	public void SetEndEvent(Action callback)
	{
		this.eventDirectionEnd = callback;
	}

	private IEnumerator WaitDirection(SvUserHeroData[] heroes, SvUnlockData[] new_flags)
	{
		Fade.SetDoneDelegate(null);
		Fade.SetColor(Color.clear);
		Fade.Start(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.3f, 0.0f);
		while( ! Fade.IsDone )
			yield return null;

		// The effect is shown and the gacha top and content roots are hidden before it starts
		// loading.
		m_direction.gameObject.SetActive(true);
		SwitchDirectionUIVisible( true );
		m_direction.Play(heroes, new_flags);
		while( m_direction.IsLoading )
			yield return null;

		//半分くらいで画面を明るい状態に戻す
		Fade.Start(Color.clear, 0.3f, 0.0f);
		while( m_direction.IsPlaying )
			yield return null;

		// The UI swap is undone and the back key released before the 0.5 second wait, but
		// `is_playing` stays true until `OnEnd`.
		this.SwitchDirectionUIVisible( false );
		StaticManager.UnlockBackKey();

		yield return new WaitForSeconds(0.5f);
		this.OnEnd();
	}

	private void OnEnd()
	{
		is_playing = false;
		if(eventDirectionEnd != null)
		{
			eventDirectionEnd();
		}
	}
}
