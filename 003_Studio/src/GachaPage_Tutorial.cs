/*
 * Runs the tutorial draw: a button click starts a coroutine that sends the tutorial gacha request,
 * registers the returned heroes as temporary data and passes them to the direction player.
 * SetDirection must come before the click, because the response calls player.Play and the player's
 * end event is what raises eventDirectionEnd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GachaPage_Tutorial : MonoBehaviour
{
	private List<SvGachaPack> gacha_packs = new List<SvGachaPack>();
	
	/// <summary>
	/// Raised from OnEnd when the direction player finishes; nothing happens if there are no
	/// subscribers.
	/// </summary>
	public event Action eventDirectionEnd = null;
	
	public UIEventListener m_gacha_button;
	
	private IGachaDirectionPlayer_Premium player;
	
	public GachaTabDef Tab{ get{ return GachaTabDef.Tutorial; } }

	private void Start()
	{
		m_gacha_button.onClick = (go) => {
			StartCoroutine(Connection_GachaExec());
		};
	}
	
	public void SetDirection( IGachaDirectionPlayer_Premium player )
	{
		this.player = player;
		this.player.SetEndEvent(this.OnEnd);
	}
	
	private void OnEnd()
	{
		if(eventDirectionEnd!=null) eventDirectionEnd( );
	}
	
	public List<SvGachaPack> GachaPack
	{
		get{ return this.gacha_packs; }
		set{ this.gacha_packs = value; }
	}
	
	private IEnumerator Connection_GachaExec()
	{
		SvUserHeroData[] heroes = null;
		// The callback clears this whether or not the request succeeded, so the coroutine ends
		// once the response arrives; on failure nothing else happens.
		bool is_waiting = true;
		
		var connect = new ConnectBase();
		connect.Request(
			GameGachaTutorialRequest.Create(),
			delegate(bool success, ServerWebResponse responce)
			{
				is_waiting = false;
				if( success )
				{
					var res = (GameGachaTutorialResponse)responce;
					heroes = res.heroes;
					
					//
					// 既存データとの衝突を防ぐために、チュートリアル中に完了すると
					// 反映されないように一時情報としてのデータとして登録
					//
					foreach(var hero in heroes) hero.user_hero_id = -1;
					// Every id is set to -1 in a separate pass before any hero is inserted.
					foreach(var hero in heroes) UserDataManager.InsertHero( hero );


					// ユーザー情報は反映しないのですがチュートリアルBG設定の為、
					// アクセスデータとして作成
					var unlocks = new SvUnlockData[heroes.Length];
					for(int i=0; i<unlocks.Length; i++)
					{
						unlocks[i] = new SvUnlockData();
						unlocks[i].item_category = (int)ShopCategory.HERO;
						unlocks[i].item_id = heroes[i].hero_id;
						// One unlock per hero, in hero order, with param_0 holding the text "-1".
						unlocks[i].param_0 = (-1).ToString();
					}
					player.Play( heroes, unlocks );
				}
			}
		);
		while(is_waiting) yield return null;
	}
}
