/*
 * Runs one gacha draw from request to the end of its animation. DoGacha locks the back key, sends
 * the exec request and picks how to send it from the primary state's point_type. OnServerResponse
 * unlocks the key, syncs the used item count, starts the free or premium direction player with the
 * response, fires the connection callback, refreshes free-draw timestamps on the UI and sends
 * analytics events. OnDirectionEnd hands the stored response and pack to the direction callback
 * and clears them. crntPack, crntState and res carry state across these steps, and IsExecuting
 * stops a new draw from starting until the previous one has finished.
 */
using System;
using System.Collections.Generic;
using LinqWrapper;

public class GachaExecutor
{
	public Action<SvGachaPack[]> eventGachaConnection;
	public Action<GameGachaExecResponse, SvGachaPack> eventGachaDirection;
	private GachaDirectionPlayer_Premium dir_p;
	private GachaDirectionPlayer_Free dir_f;
	private SvGachaPack crntPack;
	private SvGachaState crntState;
	private bool is_connecting;
	public bool is_debug;
	private GameGachaExecResponse res;
	private GachaUI m_gacha_ui;
	private Action playerEndAction;

	public GachaExecutor(GachaDirectionPlayer_Premium dir_p, GachaDirectionPlayer_Free dir_f)
	{
		this.dir_p = dir_p;
		this.dir_f = dir_f;
	}
	public bool IsExecuting
	{
		get
		{
			// True while a request is pending or either direction player is animating, so a draw
			// stays busy until its animation ends.
			return this.is_connecting || this.IsDirPlaying;
		}
	}
	public bool IsDirPlaying
	{
		get
		{
			// Players that are null are skipped, so with neither player set this is false.
			bool flag = false;
			if (this.dir_p != null)
			{
				flag |= this.dir_p.IsPlaying;
			}
			if (this.dir_f != null)
			{
				flag |= this.dir_f.IsPlaying;
			}
			return flag;
		}
	}

	/// <summary>
	/// count is passed to the exec request; a call made while IsExecuting is true is ignored, and
	/// in debug mode only crntPack is set and nothing is sent.
	/// </summary>
	public void DoGacha(SvGachaPack pack, int count)
	{
		if (this.IsExecuting)
		{
			return;
		}
		this.crntPack = pack;
		if (this.is_debug)
		{
			return;
		}
		StaticManager.LockBackKey();
		// This value is used only on the point_type 3 path, as the amount handed to
		// ResourceConsumeManager.Consume.
		int discount_point = pack.state_1.discounted_point;
		if (discount_point == -1)
		{
		}
		this.is_connecting = true;
		// Stored because OnServerResponse checks point_type again to decide whether to sync an
		// item count.
		this.crntState = GachaUtil.GetPrimaryState_BetweenG1G2(pack);
		ServerWebRequestFunctions requestFunctions = GameGachaExecRequest.Create(pack.id, count);
		// point_type 5 and any value other than 3 both use a plain ConnectBase request and differ
		// only in the third argument; point_type 3 goes through a CP consume call that carries the
		// same request and callback.
		if (this.crntState.point_type == 5)
		{
			ConnectBase connect = new ConnectBase();
			connect.Request(requestFunctions, new Action<bool, ServerWebResponse>(this.OnServerResponse), true, true, null, null);
		}
		else if (this.crntState.point_type == 3)
		{
			ResourceConsumeOption.s_userdata_pool = true;
			ResourceConsumeManager.Consume(ConsumeType.CP, discount_point, null, true, requestFunctions, new Action<bool, ServerWebResponse>(this.OnServerResponse), null, null);
		}
		else
		{
			ConnectBase connect = new ConnectBase();
			connect.Request(requestFunctions, new Action<bool, ServerWebResponse>(this.OnServerResponse), false, true, null, null);
		}
	}

	/// <summary>
	/// Runs on both success and failure; the back key is unlocked and is_connecting cleared either
	/// way, but everything else needs success.
	/// </summary>
	private void OnServerResponse(bool success, ServerWebResponse responce)
	{
		StaticManager.UnlockBackKey();
		this.res = (GameGachaExecResponse)responce;
		if (success)
		{
			if (this.crntState.point_type == 5)
			{
				// Overwrites the local item count with the server's used_item.num, so the client
				// shows the amount that remains after the draw.
				SvItemData svItemData = UserDataManager.GetItemData(this.crntState.item_category, this.crntState.item_id);
				svItemData.num = this.res.used_item.num;
			}
			// direction_type 0 plays the free player and 1 the premium player; the end event is
			// registered on the player just started, which leads back to OnDirectionEnd.
			if (this.crntPack.direction_type == 0)
			{
				this.dir_f.Play(this.res);
				this.dir_f.SetEndEvent(new Action(this.OnDirectionEnd));
			}
			else if (this.crntPack.direction_type == 1)
			{
				this.dir_p.Play(this.res);
				this.dir_p.SetEndEvent(new Action(this.OnDirectionEnd));
			}
			else
			{
				UnityEngine.Debug.LogWarning(string.Format("無効なガチャ演出が設定されています. direction_type:{0}", this.crntPack.direction_type));
				UnityEngine.Debug.Break();
			}
			ChatUtil.SubmitTimeLine_HeroRare(res.heroes);
			// The timestamp refresh only happens when a connection callback is set and a UI has
			// been given, and the cast requires that UI to be a GachaNewUI.
			if (this.eventGachaConnection != null)
			{
				this.eventGachaConnection(this.res.packs);
				if (this.m_gacha_ui != null)
				{
					GachaNewUI gacha_new_ui = (GachaNewUI)this.m_gacha_ui;
					gacha_new_ui.SetGachaFreeTs(this.res.daily_count, this.res.gachaFreeNextRecTs);
					gacha_new_ui.SetGachaFreePremiumTs(this.res.gachaFreePremiumTs);
				}
			}
			
			DoGoWrap(this.crntPack.id, this.crntPack.gacha_type);
		}
		// Cleared after the direction player has started, so IsExecuting stays true through
		// IsDirPlaying until the animation ends.
		this.is_connecting = false;
	}

	/// <summary>
	/// Sends a fixed set of analytics events chosen by pack id; ids not listed here send nothing.
	/// </summary>
	private void DoGoWrap(int id, int v2) {
		switch (id) {
		case 90002: 
			GoAnalytics.TrackEvent("Special_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",0}}});
			break;
		case 90000: 
			GoAnalytics.TrackEvent("Special_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",500}}});
			GoAnalytics.TrackEvent("Special_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gem_Spend"},{"value",500}}});
			break;
		case 90001: 
			GoAnalytics.TrackEvent("Special_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",5000}}});
			GoAnalytics.TrackEvent("Special_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gem_Spend"},{"value",5000}}});
			break;
		case 80002: 
			GoAnalytics.TrackEvent("Basic_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",0}}});
			break;
		case 80000: 
			GoAnalytics.TrackEvent("Basic_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",20}}});
			break;
		case 80001: 
			GoAnalytics.TrackEvent("Basic_Recruit", new object[]{new System.Collections.Generic.Dictionary<string,object>{{"category","Gacha"},{"value",2000}}});
			break;
		}
	}

	/// <summary>
	/// Calls to this method are compiled only into editor builds. It builds a fake response from
	/// local user data: for gacha_type 2 it takes count items, otherwise count heroes (pack.num
	/// unless it is a matome gacha). Ordering by hash code makes the choice arbitrary.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void DebugPlay(SvGachaPack pack, int count)
	{
		if (pack.gacha_type == 2)
		{
			List<SvItemData> list = new List<SvItemData>();
			foreach (SvItemData[] collection in Linq.Select(Linq.Select(UserDataManager.Items.Values, (Dictionary<int, SvItemData> i) => i.Values), (Dictionary<int, SvItemData>.ValueCollection i) => Linq.ToArray<SvItemData>(i)))
			{
				list.AddRange(collection);
			}
			SvItemData[] items = Linq.ToArray<SvItemData>(Linq.Take<SvItemData>(Linq.OrderBy<SvItemData, int>(list, (SvItemData i) => i.GetHashCode()), count));
			GameGachaExecResponse gameGachaExecResponse = new GameGachaExecResponse();
			gameGachaExecResponse.items = items;
			this.dir_f.Play(gameGachaExecResponse);
		}
		else
		{
			if (!GachaUtil.IsMatomeGacha(pack))
			{
				count = pack.num;
			}
			SvUserHeroData[] heroes = Linq.ToArray<SvUserHeroData>(Linq.Take<SvUserHeroData>(Linq.OrderBy<SvUserHeroData, int>(UserDataManager.Heroes.Values, (SvUserHeroData i) => i.GetHashCode()), count));
			GameGachaExecResponse gameGachaExecResponse2 = new GameGachaExecResponse();
			gameGachaExecResponse2.heroes = heroes;
			this.dir_p.Play(gameGachaExecResponse2);
		}
	}
	/// <summary>
	/// Replaces any earlier callback rather than adding to it.
	/// </summary>
	public void SetConnectionEndEvent(Action<SvGachaPack[]> callbacks)
	{
		this.eventGachaConnection = callbacks;
	}
	public void SetDirectionEndEvent(Action<GameGachaExecResponse, SvGachaPack> callback)
	{
		this.eventGachaDirection = callback;
	}

	/// <summary>
	/// Clearing res and crntPack after the callback means it must read any data it needs during the
	/// call.
	/// </summary>
	private void OnDirectionEnd()
	{
		if (this.eventGachaDirection != null)
		{
			this.eventGachaDirection(this.res, this.crntPack);
		}
		this.res = null;
		this.crntPack = null;
	}

	public void SetGachaUI(GachaUI gacgaUi)
	{
		this.m_gacha_ui = gacgaUi;
	}

	public void SetGachaDirectionPlayerEndAction(Action playerEndAction)
	{
		this.playerEndAction = playerEndAction;
	}
}
