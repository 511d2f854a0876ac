using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using LitJson;
using net.caldeZa.sellaLin;
using Servers;
using UnityEngine;
using Xunit;
using static Studio.Tests.TestBoot;

namespace Studio.Tests
{
	/// <summary>
	/// The battle part. A quest is followed from the home port through the sortie window, the
	/// battle and its result, and the defence setting from the PvP menu; the battle requests the
	/// start-level tests don't reach (start refusals, continue, PvP end) are run against the
	/// stand-in game server, with the player's data the sortie window changes; and the rules the
	/// damage computation rests on: BtlObject fills PassiveParam's per-target slots by PASSIVE_TYPE
	/// order, BtlFunc reads them back by PASSIVE_INDEX_DAMAGE, and the status counts are indexed by
	/// STATUS_CHANGE_TYPE.
	/// </summary>
	public class Part04BattleTests
	{
		const string GameBase = "https://sim-server.example/socialsv/";

		public Part04BattleTests()
		{
			_ = TestServers.Server;
			NetworkContext.rootURL = GameBase;
			NetworkContext.commonURL = GameBase;
		}

		static (bool success, ServerWebResponse response) Run(ServerWebRequestFunctions funcs)
		{
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = r; }, false, true, r => true, r => true);
			Frames(() => success != null);
			return (success.Value, response);
		}

		static void Frames(Func<bool> until)
		{
			var clock = Stopwatch.StartNew();
			while (!until())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
		}

		static readonly System.Collections.Generic.Dictionary<string, string> s_accounts = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>A game account logged in on the game server, its data taken in by UserDataManager.</summary>
		internal static StandInServer.GamePlayer Login(string deviceId)
		{
			if (!s_accounts.TryGetValue(deviceId, out string account))
			{
				DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, deviceId, "WP", "uuid-" + deviceId, "EN", 2,
					"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
				account = s_accounts[deviceId] = (string)JsonMapper.ToObject(answer)["game_account"];
			}
			Assert.True(Run(GameLoginGameAccountRequest.Create(account, "uuid-" + deviceId, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, "")).success);
			var userData = Run(GameGetUserDataRequest.Create());
			Assert.True(userData.success);
			// as the user data scene does
			UserDataManager.SetUserData(userData.response.user_data, true);
			return TestServers.Server.PlayersByAccount[account];
		}

		static long FirstShipKey(StandInServer.GamePlayer player) => Convert.ToInt64(player.Ships[0]["key"]);

		// Taps a button of a window as the player does (its object gets OnClick).
		static void Tap(Component owner, string field)
		{
			var button = (Component)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
			Assert.True(button.gameObject.activeInHierarchy, field);
			button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// The window's auto button and its confirm dialog's yes: the recommended deck fills the slots once the dialog has closed; gives the (first) ship sent out.
		static SvShipAllData AutoSelect(SortieSelectWindow window)
		{
			Tap(window, "m_auto_select_button");
			var confirm = (DialogBase)typeof(SortieSelectWindow).GetField("m_auto_select_dialog", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window);
			Host.Frame();
			confirm.m_noYes.m_btn_accept.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<DialogBase>().Length == 0 && UserDataManager.Ships.Values.Any(s => s.sortie_index != -1 && s.soldiers.Length > 0));
			return UserDataManager.Ships.Values.Where(s => s.sortie_index != -1).OrderBy(s => s.sortie_index).First();
		}

		// From the home port: the quest's sortie opens as the map's quest list opens
		// it; the recommended (auto) deck fills the slots, a helper is picked, the formation is sent
		// and the start request's reply builds the battle, which plays its intro into the fight.
		// prepare is the test's own call on the player before the boot; auto the auto mode chosen
		// in an earlier battle; open, when given, opens the sortie as the player does on the chart.
		// Gives the player and the ship sent out.
		static (StandInServer.GamePlayer player, SvShipAllData ship) IntoQuestBattle(AUTO_MODE auto, Action<StandInServer.GamePlayer> prepare = null, int quest = 1, Action open = null)
		{
			var player = TestBoot.IntoHomePort();
			// another player, who helps (logged in after the boot, which drops the account this
			// machine saved in an earlier run: a new server may have handed that id to this player)
			Login("dev-part04-helper");
			if (quest != 1) player.AcceptedQuests.Add(quest);	// the test's own calls: the quest is open on the chart (quest 1 is from the start),
			player.IngameTutorial = -1;		// and the in-game tutorials are done
			prepare?.Invoke(player);
			PlayerPrefs.SetInt("btl_skill_auto", (int)auto);
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);

			// a tutorial phase an earlier test left running (TutorialManager's static state) is ended
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			if (open != null) {
				open();
			} else {
				// as MapQuestList does once the quest's stamina is shown
				GameWork.s_map_start_data.m_is_quest_raid = false;
				QuestUtil.SetLastQuest(quest);
				GameWork.s_map_start_data.m_is_pvp_battle = false;
				GameWork.s_map_start_data.m_is_ga_battle = false;
				GameWork.s_map_start_data.m_is_gvg_chain_battle = false;
				BtlStart.SortieSelect(QuestUtil.GetLastBaseQuest().max_sortie, () => BtlStart.StartQuestBattle(QuestUtil.GetLastQuestId()));
			}
			FramesUntil(() => SortieSelectWindow.Instance != null);
			SortieSelectWindow window = SortieSelectWindow.Instance;
			// the window's ready request brings the quest's enemy fleet and the helpers
			FramesUntil(() => typeof(SortieSelectWindow).GetField("m_friend", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window) != null);

			SvShipAllData ship = AutoSelect(window);
			Assert.NotEqual(0, ship.soldiers[0].hero.hero_id);
			// a quest's sortie shows neither the grand arena deck nor the guild chain's or GvG's log and ranking buttons
			foreach (string field in new[] { "m_ga_deck_label", "m_log_button", "m_guild_chain_ranking_button", "m_gvg_log_button" }) {
				Assert.False(((Component)typeof(SortieSelectWindow).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window)).gameObject.activeInHierarchy, field);
			}

			long earlier_battle = GameWork.s_map_start_data.m_quest_battle_id;
			Tap(window, "m_start_button");
			FramesUntil(() => UnityEngine.Object.FindObjectsOfType<SortieHelperCell>().Length > 0);
			for (int i = 0; i < 30; i++) {
				Host.Frame();	// the helper window opens
			}
			SortieHelperCell cell = UnityEngine.Object.FindObjectsOfType<SortieHelperCell>().First(c => c.GetComponentInChildren<HeroIcon>() != null);
			// the friend points the helper brings: a friend's (FP_GET_FRIEND) or a helper's (FP_GET_HELPER)
			var points = (UICustomLabel)typeof(SortieHelperCell).GetField("m_gacha_point", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cell);
			Assert.EndsWith(cell.m_friend.status == StandInServer.FriendFriend ? " 10" : " 5", points.text);
			Tap(cell.GetComponentInChildren<HeroIcon>(), "m_ui_button");
			FramesUntil(() => BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE);
			Assert.Equal("battle", SceneManager.CurrentScene?.name);
			Assert.NotEqual(earlier_battle, GameWork.s_map_start_data.m_quest_battle_id);	// the start request's reply
			return (player, ship);
		}

		// The formation is kept for the quest and both sides are built from the start
		// reply and the master rows; the battle is fought to its end and reported.
		[Fact]
		public void AQuestSortieFromTheHomePortFillsTheFleetTakesAHelperWinsTheBattleAndShowsTheResult()
		{
			// the auto mode chosen in an earlier battle; quest 2 accepted before quest 1, quest 3
			// cleared before, the helpers offered its friends, each named and led by a hero of its
			// own that is not its first (hero 2 at level 5, rarity 2, job level 1, awoken) (the test's own calls)
			var (player, ship) = IntoQuestBattle(AUTO_MODE.ON, p => {
				p.AcceptedQuests.Insert(0, 2);
				p.ClearedQuests.Add(3);
				foreach (var other in TestServers.Server.PlayersByAccount.Values.Where(o => o != p).Take(10)) {
					TestServers.Server.ArenaOf(p).Friends[other.UserId] = StandInServer.FriendFriend;
					other.Name = "cap" + other.UserId;
					foreach (var hero in other.Heroes) hero["is_leader"] = 0;
					other.Heroes.Add(StandInServer.FillHeroStats(new System.Collections.Generic.Dictionary<string, object>(other.Heroes[0]) { ["user_hero_id"] = 800000L + other.UserId,
						["user_ship_id"] = 0L, ["hero_id"] = 2, ["personal_id"] = 2, ["level"] = 5, ["rarity"] = 2, ["job_level"] = 1, ["awakening_type"] = 2, ["is_leader"] = 1 }));
				}
			});

			Assert.Equal(ship.key + "_" + ship.sortie_index + "_" + ship.soldiers[0].hero.user_hero_id + "_", PlayerPrefs.GetString("SORTIE_QUEST_1"));
			int cp = player.Cp;
			BtlMain battle = BtlMain.GetBtlMain();
			Assert.Equal(ship.key, battle.m_start_data.player_data[0].ship_data.Single().ship_all_data.key);
			// a friend helps as a friend (its cell reads friend, and no friend request follows the battle)
			SvFriendProfileData helper = battle.m_start_data.player_data[0].helper_data;
			Assert.Equal(StandInServer.FriendFriend, helper.status);
			// its cell showed its own name and its leader
			Assert.Equal(("cap" + helper.user_id, 2, 5, 2, 1, 2), (helper.name, helper.hero_id, helper.hero_level, helper.hero_rarity, helper.hero_job_level, helper.hero_awakening));
			Assert.Equal(1, battle.m_start_data.player_data[1].ship_data.Length);
			Assert.Equal(1, battle.GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship.Length);
			// each side's heroes stand on their own ship's deck
			for (int side = 0; side < 2; side++) {
				BtlPlayer fleet = battle.GetBtlPlayer(side);
				Assert.True(fleet.m_soldier_count > 0);
				CharaBase hero = fleet.m_soldier[0];
				Assert.True(Vector3.Distance(hero.transform.position, fleet.m_ship[hero.m_my_ship_idx].transform.position) < 20f, hero.transform.position.ToString());
			}
			Assert.Equal(180, battle.m_start_data.time_limit);
			// a quest's battle, no replay and no ship campaign: neither mark shows
			Assert.False(BtlUI.Instance.m_replay_obj.activeInHierarchy);
			Assert.False(BtlUI.Instance.m_campaign_ship_label.gameObject.activeInHierarchy);
			// nor the GvG treasure box's get effect, no box having been taken
			Assert.False(((Component)typeof(UIGvGTreasureIcon).GetField("m_label", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(BtlUI.Instance.gvgTreasureIcon)).gameObject.activeInHierarchy);

			// The battle runs frame by frame in auto mode (the player's saved choice, which
			// quest 1 lets be made): the fleet sails up to the enemy, the heroes board and fight,
			// and the enemy ship sinks under their blows before the time limit ends: a win.
			BtlPlayer mine = battle.GetBtlPlayer(PLAYER_TYPE.PLAYER), enemy = battle.GetBtlPlayer(PLAYER_TYPE.ENEMY);
			Assert.True(mine.m_auto_mode);
			float gap = Vector3.Distance(mine.m_ship[0].GetShipPosition(), enemy.m_ship[0].GetShipPosition());
			FramesUntil(() => battle.m_mode != BATTLE_MODE.BATTLE, 3000);
			Assert.True(Vector3.Distance(mine.m_ship[0].GetShipPosition(), enemy.m_ship[0].GetShipPosition()) < gap / 2, "the fleet sailed up");
			Assert.True(battle.m_game_param.IsWin());
			Assert.False(enemy.m_ship[0].IsLive());
			Assert.True(enemy.m_hero[0].m_param.hp < enemy.m_hero[0].m_param.max_hp, "the enemy's hero took blows");
			Assert.InRange(battle.m_game_param.m_timer, 1f, 179.9f);

			// The result window sends the end request with the result strings and shows
			// the reply's experience.
			FramesUntil(() => battle.m_ui_result != null && battle.m_ui_result.m_contents01 != null && !string.IsNullOrEmpty(battle.m_ui_result.m_contents01.m_exp_label.text), 3000);
			Assert.True(TestServers.Server.CheatLogs.TryGetValue(player, out var sent));
			Assert.NotEmpty(sent.ObjectParam);
			// the damage string: each side's heroes' then ships' totals ("h_h^s_s,h^s"); the player's add up to the damage it dealt
			int[] dealt = sent.Damage.Split(',')[0].Split('^', '_').Select(int.Parse).ToArray();
			Assert.Equal(1 + 1, dealt.Length);
			Assert.True(dealt[0] > 0, sent.Damage);
			Assert.Equal(battle.m_game_param.m_attack_damage[0], dealt.Sum());
			Assert.Contains(1, player.ClearedQuests);	// the battle's quest, not the first accepted
			Assert.Equal(new[] { 2 }, player.AcceptedQuests);
			Assert.Equal(1, GameWork.s_btl_result_data.result_data.win_cp);	// the CP the quest's clear shows got is held
			Assert.Equal(cp + 1, player.Cp);
			Assert.Equal("50", battle.m_ui_result.m_contents01.m_exp_label.text);
			// no exp campaign runs: its banner doesn't show; nor does the guild chain point caption on a quest's result
			Assert.False(battle.m_ui_result.m_contents01.m_campaign_bg.gameObject.activeInHierarchy);
			Assert.False(((UILabel)typeof(UIResultLevel).GetField("m_guild_chain_point_name_label", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(battle.m_ui_result.m_contents01)).gameObject.activeInHierarchy);
			// the medals got, as the server keeps them for the quest
			Assert.Equal(player.BestPoints[1], battle.m_ui_result.m_contents01.m_medal_obj.Count(m => m.activeSelf));
			Assert.True(player.BestPoints[1] > 0);
			// the player's 100 exp reach level 2 (userLevelList): the result shows the level-up
			Assert.Equal(2, UserDataManager.Param.level);
			FramesUntil(() => battle.m_ui_result.m_contents01.m_user_lv_up_obj.activeSelf);
			Assert.EndsWith("2", battle.m_ui_result.m_contents01.m_user_lv_up_label.text);
			// the level-up panel opens over it and its tap closes it
			UIResultLevelAnim panel = UnityEngine.Object.FindObjectsOfType<UIResultLevelAnim>().Single();
			Tap(panel, "m_levelup_listener");
			Host.Frame();
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<UIResultLevelAnim>());
			// the sortied hero's experience and level-up: held on the server and shown
			var sortied = player.Heroes.Single(h => (long)h["user_hero_id"] == ship.soldiers[0].hero.user_hero_id);
			Assert.Equal((StandInServer.HeroWinExp, 2), ((int)sortied["exp"], (int)sortied["level"]));
			Assert.Equal(HeroUtil.GetHP(1, 1, 2, 0, 1), (int)sortied["hp"]);	// its row's hit points those of its new level
			UIResultHero shown = UnityEngine.Object.FindObjectsOfType<UIResultHero>().Single();
			FramesUntil(() => shown.m_hero_lv_up_obj.activeSelf);
			Assert.EndsWith("2", shown.m_hero_lv_up.text);
			Assert.Equal("EXP +" + StandInServer.HeroWinExp, shown.m_exp_label.text);
			Host.Reset();
		}

		// A sortie short of the quest's stamina (the test's own call: spent, as the client last heard it):
		// the start button's recovery dialog cancelled, no helper is offered and no battle starts.
		[Fact]
		public void ASortieShortOfStaminaWhoseRecoveryIsCancelledOffersNoHelper()
		{
			var player = TestBoot.IntoHomePort();
			player.IngameTutorial = -1;
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			player.Home.Stamina = 0;
			UserDataManager.Param.stamina = 0;
			UserDataManager.Param.stamina_max_time = player.Home.StaminaMaxTime;
			QuestUtil.SetLastQuest(1);
			BtlStart.SortieSelect(QuestUtil.GetLastBaseQuest().max_sortie, () => BtlStart.StartQuestBattle(1));
			FramesUntil(() => SortieSelectWindow.Instance != null);
			SortieSelectWindow window = SortieSelectWindow.Instance;
			FramesUntil(() => typeof(SortieSelectWindow).GetField("m_friend", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(window) != null);
			AutoSelect(window);
			Tap(window, "m_start_button");
			UnityEngine.Object.FindObjectsOfType<StaminaRecoveryDialog>().Single().m_cancel_button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			for (int i = 0; i < 30; i++) {
				Host.Frame();
			}
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<SortieHelperWindow>());
			Assert.Same(window, SortieSelectWindow.Instance);
			Host.Reset();
		}

		// The awakening quest (quest 15, type 4, its awaken_hero_personal_id the leader's person; clearing quest 2
		// opens it on the first chart's second hub), started from its hub and won (the test's own calls: quests 1
		// and 2 cleared, the leader and its ship strong enough for the quest's fleet): the server awakens the hero
		// and the result names it (awakening_personal_id); the quest's fixed reward, two job change items, shows on
		// the result's item page; Next plays the awakening drama and goes back to the chart, the hero awoken as the
		// client reads it (HeroUtil.IsAwoken: its unlock record; its row's awakening_type). Gives the player.
		internal static StandInServer.GamePlayer WinTheAwakeningQuest()
		{
			var (player, _) = IntoQuestBattle(AUTO_MODE.ON, p => {
				p.ClearedQuests.UnionWith(new[] { 1, 2 });
				foreach (var other in TestServers.Server.PlayersByAccount.Values.Where(o => o != p)) TestServers.Server.ArenaOf(p).Friends[other.UserId] = StandInServer.FriendFriend;
				p.Heroes[0]["hp"] = p.Heroes[0]["atk"] = 100000;
				((System.Collections.Generic.Dictionary<string, object>)((System.Collections.Generic.List<object>)p.Ships[0]["objdata"])[0])["hp"] = 100000;
			}, 15, () => {
				Part05HomeTests.TapHub(Part05HomeTests.IntoMap("map").m_map_func, 1, 2);
				UnityEngine.Object.FindObjectsOfType<QuestCell>().Single(c => c.m_title_text.text == "awakening quest").m_button_start.SendMessage("OnClick");
			});
			BtlMain battle = BtlMain.GetBtlMain();
			FramesUntil(() => battle.m_ui_result?.m_contents01 != null, 6000);
			// Next until done
			void NextUntil(Func<bool> done) => FramesUntil(() => {
				if (done()) return true;
				if (battle.m_ui_result != null && battle.m_ui_result.m_next_button.gameObject.activeInHierarchy) Tap(battle.m_ui_result, "m_next_button");
				return false;
			});
			UIResultGetItem got = null;
			NextUntil(() => (got = UnityEngine.Object.FindObjectsOfType<UIResultGetItem>().SingleOrDefault()) != null);
			Assert.Equal((ItemDef.JOB_CHANGE_MATERIAL, 1, 2), (got.m_reward.reward_data.category, got.m_reward.reward_data.id, got.m_reward.reward_data.num));
			Assert.Equal((2, 1), ((int)player.Heroes[0]["awakening_type"], GameWork.s_btl_result_data.result_data.awakening_personal_id));
			NextUntil(() => SceneManager.CurrentScene?.name == "map" && SceneManager.IsDone);
			Assert.True(HeroUtil.IsAwoken(1));
			Assert.Equal(2, UserDataManager.Heroes[(long)player.Heroes[0]["user_hero_id"]].awakening_type);
			return player;
		}

		// The heroes fight with the hit points and attack of their rows (the server's, from the master data as
		// HeroUtil.Convert2UserData computes a row), not CharaBase's debug values: two heroes of different data
		// differ. (The test's own calls: a second hero, of another hero, rarity and level, with a ship of its colour to carry it.)
		[Fact]
		public void TheHeroesFightWithTheHitPointsAndAttackOfTheirData()
		{
			IntoQuestBattle(AUTO_MODE.OFF, p => {
				p.Heroes.Add(StandInServer.FillHeroStats(new System.Collections.Generic.Dictionary<string, object>(p.Heroes[0]) {
					["user_hero_id"] = 900000L + p.UserId * 10, ["hero_id"] = 2, ["rarity"] = 2, ["level"] = 5, ["is_leader"] = 0 }));
				p.Ships.Add(new System.Collections.Generic.Dictionary<string, object> { ["key"] = 9101L + p.UserId, ["ship_id"] = 2, ["level"] = 1, ["sortie_index"] = -1, ["pos_x"] = 0.0, ["pos_y"] = 0.0,
					["soldiers"] = new System.Collections.Generic.List<object>(), ["objdata"] = new System.Collections.Generic.List<object>() });
			});
			CharaHero[] heroes = BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero;
			Assert.Equal(new[] { 1, 2 }, heroes.Select(h => h.m_user_hero_data.hero_id).OrderBy(id => id));
			foreach (CharaHero hero in heroes) {
				SvUserHeroData row = hero.m_user_hero_data;
				Assert.Equal((HeroUtil.GetHP(row.hero_id, row.rarity, row.level, row.evolve_count, row.job_level), HeroUtil.GetATK(row.hero_id, row.rarity, row.level, row.evolve_count, row.job_level)),
					(hero.m_param.max_hp, hero.m_param.atk));
			}
			Assert.NotEqual(heroes[0].m_param.max_hp, heroes[1].m_param.max_hp);
			Assert.NotEqual(heroes[0].m_param.atk, heroes[1].m_param.atk);
			Host.Reset();
		}

		// A replay (a PvP or grand arena log) carries out the skill orders recorded on each frame:
		// two orders recorded on one frame (two heroes whose skills were ready together) are both
		// carried out. (The test's own call: the battle's recorder is given two orders on one frame,
		// in the form the end request sends them, for the player's hero and the enemy's, the only
		// heroes the stand-in's quest fleets carry.)
		[Fact]
		public void AReplayCarriesOutEverySkillOrderOfAFrame()
		{
			IntoQuestBattle(AUTO_MODE.OFF, p => { p.Heroes[0]["hp"] = 100000; p.Heroes[0]["atk"] = 1; });
			BtlMain battle = BtlMain.GetBtlMain();
			CharaHero[] heroes = { battle.GetBtlPlayer(PLAYER_TYPE.PLAYER).m_hero[0], battle.GetBtlPlayer(PLAYER_TYPE.ENEMY).m_hero[0] };
			FramesUntil(() => heroes.All(h => h.m_skill_controller.IsSkillReady()));
			int frame = battle.m_game_param.GetFrame() + 3;
			battle.m_replay_controller.SetReplayCommandString(string.Join(",", heroes.Select(h => frame + ":" + (int)REPLAY_CMD_TYPE.CHARA_SKILL + ":" + h.m_pl_idx + ":" + h.m_index)));
			battle.m_replay_controller.SetReplayMode(REPLAY_MODE.REPLAY);
			for (int i = 0; i < 5; i++) {
				Host.Frame();
			}
			Assert.All(heroes, h => Assert.False(h.m_skill_controller.IsSkillReady()));
			Host.Reset();
		}

		// Auto mode: the battle starts with auto off (the player's saved choice); a hero's
		// active skill that is ready waits for the player's tap, until the battle UI's auto button
		// is tapped: then the hero uses it by itself, and it charges again. (The test's own call: the
		// hero's row on the server has 1 attack, so the battle is still on when the skill is ready.)
		[Fact]
		public void TheAutoButtonMakesTheHeroesUseTheirSkillsByThemselves()
		{
			IntoQuestBattle(AUTO_MODE.OFF, p => { p.Heroes[0]["hp"] = 100; p.Heroes[0]["atk"] = 1; });
			BtlMain battle = BtlMain.GetBtlMain();
			BtlPlayer mine = battle.GetBtlPlayer(PLAYER_TYPE.PLAYER);
			Assert.False(mine.m_auto_mode);
			FramesUntil(() => mine.m_hero.Any(h => h.IsLive() && h.m_skill_controller.IsSkillReady()));
			CharaHero hero = mine.m_hero.First(h => h.m_skill_controller.IsSkillReady());
			for (int i = 0; i < 10; i++) {
				Host.Frame();
			}
			Assert.True(hero.m_skill_controller.IsSkillReady(), "not used without the player");
			Assert.Equal(BATTLE_MODE.BATTLE, battle.m_mode);

			// the speed button goes round 2x, 3x and back to 1x
			foreach (int speed in new[] { 2, 3, 1 }) {
				Tap(BtlUI.Instance, "m_speed_button");
				Assert.Equal(speed, BtlDef.TIME_SPEED);
			}
			Tap(BtlUI.Instance, "m_auto_button");
			Assert.True(mine.m_auto_mode);
			FramesUntil(() => !hero.m_skill_controller.IsSkillReady());
			Assert.True(hero.m_skill_controller.m_skill_timer > 0f, "the skill reloads");
			FramesUntil(() => hero.m_skill_controller.IsSkillReady() || !hero.IsLive() || battle.m_mode != BATTLE_MODE.BATTLE);
			Assert.True(hero.m_skill_controller.IsSkillReady(), "and is ready again");
			Host.Reset();
		}

		// A loss and its result: the player's hero falls at once (the test's own
		// calls: its row on the server has 1 HP, its ship's deck 100000, its second object taken off
		// lest it draw the enemy's hero away from ours) and both ships stand until the time limit: the
		// battle is lost on time, the player gives up rather than continue, the end request reports
		// the loss and the result window shows it; the player goes on past the helper's friend
		// request back to the home port.
		[Fact]
		public void AFleetThatCannotSinkTheEnemyInTimeLosesAndTheResultShowsTheLoss()
		{
			var (player, _) = IntoQuestBattle(AUTO_MODE.OFF, p => {
				p.Heroes[0]["hp"] = 1;
				var objects = (System.Collections.Generic.List<object>)p.Ships[0]["objdata"];
				((System.Collections.Generic.Dictionary<string, object>)objects[0])["hp"] = 100000;	// the ship stands
				objects.RemoveAt(1);
			});
			BtlMain battle = BtlMain.GetBtlMain();
			FramesUntil(() => battle.m_mode != BATTLE_MODE.BATTLE, 30000);
			Assert.False(battle.m_game_param.IsWin());
			Assert.True(battle.m_game_param.m_is_timeup_end);
			Assert.Equal(0, battle.GetBtlPlayer(PLAYER_TYPE.PLAYER).CalcLiveHeroCount());
			// quest 1 offers a continue: the give-up dialog's give-up button takes the loss
			FramesUntil(() => BtlUI.Instance.m_is_giveup_open);
			UnityEngine.Object.FindObjectsOfType<DialogBase>().Single().m_noYes.m_btn_accept.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

			FramesUntil(() => TestServers.Server.CheatLogs.ContainsKey(player) && battle.m_ui_result?.m_contents01 != null
				&& battle.m_ui_result.m_contents01.m_title_lose_label.gameObject.activeSelf, 3000);
			Assert.False(battle.m_ui_result.m_contents01.m_title_win_label.gameObject.activeSelf);
			Assert.DoesNotContain(1, player.ClearedQuests);	// reported as lost
			Assert.Contains(1, player.AcceptedQuests);

			// Next goes on to the offer of a friend request to the helper; its request button sends
			// the request and goes back to the home port, where the quest can be tried again.
			FramesUntil(() => {
				if (battle.m_ui_result.m_next_button.gameObject.activeInHierarchy) {
					Tap(battle.m_ui_result, "m_next_button");
				}
				return battle.m_mode == BATTLE_MODE.FRIEND_REQUEST;
			});
			UIResultFriend friend = UnityEngine.Object.FindObjectsOfType<UIResultFriend>().Single();
			Assert.Equal(battle.m_start_data.player_data[0].helper_data.name, friend.m_name_label.text);
			Tap(friend, "m_request_button");
			FramesUntil(() => SceneManager.CurrentScene.name == "sim" && SceneManager.IsDone);
			Assert.Equal(StandInServer.FriendRequested, TestServers.Server.ArenaOf(player).Friends[friend.m_helper.user_id]);
			Host.Reset();
		}

		// A loss, continued: quest 1 offers a continue, so the lost battle opens the give-up
		// dialog; its continue button opens the continue dialog, whose yes pays the quest's CP on
		// the server and fights the battle again in the continue scene. (The test's own calls: the
		// hero has 1 HP, its ship's second object is taken off as above.)
		[Fact]
		public void ALostBattleIsContinuedForCpAndFoughtAgain()
		{
			var (player, _) = IntoQuestBattle(AUTO_MODE.OFF, p => { p.Heroes[0]["hp"] = 1; ((System.Collections.Generic.List<object>)p.Ships[0]["objdata"]).RemoveAt(1); });
			int cp = player.Cp;
			BtlMain battle = BtlMain.GetBtlMain();
			FramesUntil(() => BtlUI.Instance.m_is_giveup_open, 30000);
			var giveUp = UnityEngine.Object.FindObjectsOfType<DialogBase>().Single();
			giveUp.m_noYes.m_btn_deny.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			DialogBase offer = null;
			FramesUntil(() => (offer = UnityEngine.Object.FindObjectsOfType<DialogBase>().FirstOrDefault(d => d != giveUp)) != null);
			Host.Frame();
			offer.m_confirm.m_btn_accept.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			FramesUntil(() => SceneManager.CurrentScene?.name == "continue" && BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain() != battle
				&& BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE, 30000);
			Assert.Equal(cp - StandInServer.ContinueCp, player.Cp);
			Assert.Equal(1, GameWork.s_btl_start_data.continue_count);
			Host.Reset();
		}

		// For an expedition (quest 6): the battle won, its end reports the state the
		// fleet ends in and the result shows the win.
		[Fact]
		public void AnExpeditionBattleWonIsReportedAndShowsTheWin()
		{
			var (player, _) = IntoQuestBattle(AUTO_MODE.ON, null, 6);
			BtlMain battle = BtlMain.GetBtlMain();
			FramesUntil(() => battle.m_mode != BATTLE_MODE.BATTLE, 3000);
			Assert.True(battle.m_game_param.IsWin());
			FramesUntil(() => player.ClearedQuests.Contains(6) && battle.m_ui_result?.m_contents01 != null, 3000);
			Assert.True(battle.m_ui_result.m_contents01.m_title_win_label.gameObject.activeSelf);
			Host.Reset();
		}

		// From the home port, the PvP window's menu opens the defence sortie window (as the game opens it).
		internal static (StandInServer.GamePlayer player, SortieSelectWindow window) IntoDefenceSetting()
		{
			var player = TestBoot.IntoHomePort();
			player.IngameTutorial = -1;		// the test's own call: the in-game tutorials are done
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			var pvp = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(pvp.PvPMenu, "m_defense_button");
			FramesUntil(() => SortieSelectWindow.Instance != null && (bool)typeof(SortieSelectWindow).GetField("m_is_defence", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SortieSelectWindow.Instance));
			Host.Frame();
			return (player, SortieSelectWindow.Instance);
		}

		// The defence setting from the home port: the PvP window's menu opens the defence
		// sortie window, the recommended deck fills it and the formation is saved on the server.
		[Fact]
		public void TheDefenceSettingFromThePvPMenuIsSavedOnTheServer()
		{
			var (player, window) = IntoDefenceSetting();
			SvShipAllData ship = AutoSelect(window);
			Tap(window, "m_start_button");
			FramesUntil(() => player.Formation.ContainsKey("user_hero_id") && UnityEngine.Object.FindObjectsOfType<DefenceSelect>().Length == 0);
			Assert.Equal(ship.key.ToString(), player.Formation["user_ship_id"]);
			Assert.Equal(ship.soldiers[0].hero.user_hero_id.ToString(), player.Formation["user_hero_id"]);
			Host.Reset();
		}

		// The defence setting again: once saved, the defence sortie window opened a second time
		// from the PvP menu shows the defence set, the ship at its index with its hero on board.
		[Fact]
		public void TheSavedDefenceIsShownWhenTheDefenceWindowOpensAgain()
		{
			var (player, window) = IntoDefenceSetting();
			SvShipAllData ship = AutoSelect(window);
			int index = ship.sortie_index;
			long hero = ship.soldiers[0].hero.user_hero_id;
			Tap(window, "m_start_button");
			FramesUntil(() => player.Formation.ContainsKey("user_hero_id") && UnityEngine.Object.FindObjectsOfType<DefenceSelect>().Length == 0);

			Tap(UnityEngine.Object.FindObjectsOfType<PvPBattleSelectWindow>().Single().PvPMenu, "m_defense_button");
			SortieSelectWindow again = null;
			FramesUntil(() => (again = UnityEngine.Object.FindObjectsOfType<SortieSelectWindow>().FirstOrDefault(w => w != window)) != null);
			var pool = (System.Collections.Generic.List<SvShipAllData>)typeof(SortieSelectWindow).GetField("m_ship_pool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(again);
			SvShipAllData shown = pool.Single(s => s.key == ship.key);
			Assert.Equal(index, shown.sortie_index);
			Assert.Equal(hero, Assert.Single(shown.soldiers).hero.user_hero_id);
			Host.Reset();
		}

		[Fact]
		public void BattleStartRefusesShipsThatAreNotThePlayersAndARaidWithoutKey()
		{
			var other = Login("dev-part04-refuse-other");
			var player = Login("dev-part04-refuse");
			Assert.Equal(0, player.ItemNum(GameDef.PRIZE_TYPE_RAID_KEY, 0));
			Assert.False(Run(GameStartQuestBattleRequest.Create(1, FirstShipKey(player).ToString(), "0", 0, null, 1)).success);
			Assert.True(Run(GameStartQuestBattleRequest.Create(1, FirstShipKey(player).ToString(), "0", 0, null, 0)).success);
			Assert.False(Run(GameStartQuestBattleRequest.Create(1, FirstShipKey(other).ToString(), "0", 0, null)).success);
			Assert.False(Run(GameStartQuestBattleRequest.Create(1, string.Empty, string.Empty, 0, null)).success);
			Assert.False(Run(GameStartQuestBattleRequest.Create(999, "1", "0", 0, null)).success);
		}

		// The battle start lends the hero that leads the helper's fleet, as the helper's cell shows it, not its
		// first hero (the test's own call: a second hero of the helper's leads).
		[Fact]
		public void TheBattleStartLendsTheHelpersLeader()
		{
			var helper = Login("dev-part04-lending");
			var player = Login("dev-part04-lent");
			helper.Heroes[0]["is_leader"] = 0;
			helper.Heroes.Add(new System.Collections.Generic.Dictionary<string, object>(helper.Heroes[0]) { ["user_hero_id"] = 800000L + helper.UserId, ["hero_id"] = 2, ["is_leader"] = 1 });
			var started = (GameStartQuestBattleResponse)Run(GameStartQuestBattleRequest.Create(1, FirstShipKey(player).ToString(), "0", helper.UserId, null)).response;
			Assert.Equal((800000L + helper.UserId, 2), (started.friend_hero.hero.user_hero_id, started.friend_hero.hero.hero_id));
		}

		[Fact]
		public void ContinueIsPaidInCpAndCountedPerBattle()
		{
			var player = Login("dev-part04-continue");
			var started = (GameStartQuestBattleResponse)Run(GameStartQuestBattleRequest.Create(1, FirstShipKey(player).ToString(), "0", 0, null)).response;
			int cp = player.Cp;
			var first = Run(GameNotifyBattleRecoveryRequest.Create(started.quest_battle_id, 1));
			var second = Run(GameNotifyBattleRecoveryRequest.Create(started.quest_battle_id, 1));
			Assert.Equal(1, ((GameNotifyBattleRecoveryResponse)first.response).continue_num);
			Assert.Equal(2, ((GameNotifyBattleRecoveryResponse)second.response).continue_num);
			Assert.Equal(cp - 2 * StandInServer.ContinueCp, player.Cp);

			player.CpFree = 0;
			player.CpBuy = 0;
			Assert.False(Run(GameNotifyBattleRecoveryRequest.Create(started.quest_battle_id, 1)).success);
			Assert.False(Run(GameNotifyBattleRecoveryRequest.Create(started.quest_battle_id + 1000, 1)).success);
		}

		[Fact]
		public void PvPEndReportsTheRankPointsBeforeAndAfter()
		{
			Login("dev-part04-pvp-opponent");
			var player = Login("dev-part04-pvp");
			var ready = (GameReadyPvPBattleResponse)Run(GameReadyPvPBattleRequest.Create(0, 0)).response;
			Assert.NotEmpty(ready.opponent_data.ships);
			Assert.Equal(StandInServer.PvPWinPoint, ready.points.win_my_rank_point);

			Assert.True(Run(GameConsumePvPCostRequest.Create()).success);

			var win = (GameEndPvPBattleResponse)Run(GameEndPvPBattleRequest.Create(1, 1, 3, 0, 0, 90, "0:0:5:0:0:0", "", "", "", "", "", "", "")).response;
			Assert.Equal(0, win.result.my_rank_point_before);
			Assert.Equal(StandInServer.PvPWinPoint, win.result.my_rank_point);

			var loss = (GameEndPvPBattleResponse)Run(GameEndPvPBattleRequest.Create(2, 0, 0, 0, 0, 90, "", "", "", "", "", "", "", "")).response;
			Assert.Equal(StandInServer.PvPWinPoint, loss.result.my_rank_point_before);
			Assert.Equal(StandInServer.PvPWinPoint - StandInServer.PvPLosePoint, loss.result.my_rank_point);
		}

		[Fact]
		public void DefenceSettingReloadsShipsAndHeroesAndASortieMovesAHeroBetweenShips()
		{
			var player = Login("dev-part04-defence");
			var defence = (GameGetDefenseUserShipResponse)Run(GameGetDefenseUserShipRequest.Create()).response;
			UserDataManager.SetUserShips(defence.ships, true);
			UserDataManager.SetUserSoldiers(defence.soldiers, true);
			Assert.Equal(player.Ships.Count, UserDataManager.Ships.Count);
			SvUserHeroData hero = UserDataManager.Heroes.Values.Single();

			var second = new SvShipAllData { key = 99001, ship_id = 2, level = 1, soldiers = new SvSoldierTeamObj[0] };
			UserDataManager.SetUserShips(new[] { second }, false);
			long first = FirstShipKey(player);

			UserDataManager.InsertHeroToShip(first, hero, null);
			Assert.Equal(first, hero.user_ship_id);
			Assert.Same(hero, UserDataManager.Ships[first].soldiers.Single().hero);

			// a hero sits on one ship: the sortie window takes it off before putting it on another
			UserDataManager.RemoveHeroFromShip(hero.user_ship_id, hero);
			UserDataManager.InsertHeroToShip(second.key, hero, null);
			Assert.Empty(UserDataManager.Ships[first].soldiers);
			Assert.Equal(second.key, hero.user_ship_id);
			Assert.Single(UserDataManager.Ships[second.key].soldiers);

			// putting it on the same ship again keeps one entry
			UserDataManager.InsertHeroToShip(second.key, hero, null);
			Assert.Single(UserDataManager.Ships[second.key].soldiers);
		}
		[Fact]
		public void PassiveDamageSlotsAreReadWhereBtlObjectWritesThem()
		{
			// BtlObject.SetPassiveParam: damage_rate[(int)passive_type - 25], damage_cut_rate[(int)passive_type - 49].
			Assert.Equal(25, (int)PASSIVE_TYPE.DAMAGE_SHIP);
			Assert.Equal(49, (int)PASSIVE_TYPE.DAMAGE_CUT_SHIP);
			int Slot(PASSIVE_TYPE t) => (int)t - (int)PASSIVE_TYPE.DAMAGE_SHIP;
			int CutSlot(PASSIVE_TYPE t) => (int)t - (int)PASSIVE_TYPE.DAMAGE_CUT_SHIP;

			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SHIP), (int)PASSIVE_INDEX_DAMAGE.SHIP_MIKATA);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_CHARA), (int)PASSIVE_INDEX_DAMAGE.CHARA_MIKATA);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_MONSTER), (int)PASSIVE_INDEX_DAMAGE.MONSTER_TEKI);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SHIP_FRIGATE), (int)PASSIVE_INDEX_DAMAGE.SHIP_FRIGATE);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SWORD), (int)PASSIVE_INDEX_DAMAGE.SWORD);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SUPPORT), (int)PASSIVE_INDEX_DAMAGE.SUPPORT);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SKILL_DAMAGE), (int)PASSIVE_INDEX_DAMAGE.ACTIVE_SKILL);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_NOT_SKILL_DAMAGE), (int)PASSIVE_INDEX_DAMAGE.UNIT_ATTACK);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_RAM), (int)PASSIVE_INDEX_DAMAGE_CUT.RAM);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_NOT_FLY_OBJECT), (int)PASSIVE_INDEX_DAMAGE_CUT.NOT_FLY_OBJECT);
			// The "_NOT" cuts write slots 11 to 20 by hand: sword to cannoneer.
			Assert.Equal(11, (int)PASSIVE_INDEX_DAMAGE.SWORD);
			Assert.Equal(20, (int)PASSIVE_INDEX_DAMAGE.CANNONEER);
			// Every slot that is written fits the arrays PassiveParam.Init makes.
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_NOT_SKILL_DAMAGE) + 1, (int)PASSIVE_INDEX_DAMAGE.NUM);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_NOT_SKILL_DAMAGE) + 1, (int)PASSIVE_INDEX_DAMAGE.NUM);
		}

		[Fact]
		public void StatusCountsAndRatesShareTheStatusChangeIndex()
		{
			// BtlObject: m_st_change_count[(int)st_data.st_type] = val; BtlFunc reads the barrier count back.
			Assert.Equal((int)STATUS_CHANGE_TYPE.BARRIER, (int)PASSIVE_INDEX_STCHANGE_COUNT.BARRIER);
			// BtlFunc's private ST_RATE_* slots: DAMAGE_SHIP_MIKATA 30, CUT_SHIP_MIKATA 50, DAMAGE_PIERCE 89.
			Assert.Equal(30, (int)STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP);
			Assert.Equal(50, (int)STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP);
			Assert.Equal(89, (int)STATUS_CHANGE_TYPE.PIERCE_DAMAGE_UP);
		}

		[Fact]
		public void FleetShipMayStayOnlyClearOfTheOtherShipsAndKeepsTheMovedPlace()
		{
			var manager = new GameObject("fleet").AddComponent<FleetSetManager>();
			SimShip Place(long key, float x)
			{
				var ship = new GameObject("ship" + key).AddComponent<SimShip>();
				ship.m_user_ship_id = key;
				ship.m_sv_ship = new SvShipAllData { key = key };
				ship.transform.position = new Vector3(x, 0f, 0f);
				manager.m_ship_list.Add(ship);
				return ship;
			}
			SimShip a = Place(1, 0f);
			SimShip b = Place(2, FleetSetManager.SHIP_OVERLAP_DISTANCE + 1f);
			Assert.True(manager.IsNotOverlapOtherShip(a));

			b.transform.position = new Vector3(FleetSetManager.SHIP_OVERLAP_DISTANCE - 1f, 0f, 3f);
			Assert.False(manager.IsNotOverlapOtherShip(a));
			Assert.Same(b, manager.GetSimShip(2));

			manager.m_selected_sim_ship = b;
			manager.ConfirmShipPos();
			Assert.Equal(FleetSetManager.SHIP_OVERLAP_DISTANCE - 1f, b.m_sv_ship.pos_x);
			Assert.Equal(3f, b.m_sv_ship.pos_y);
			manager.ChangeFormationSetMode(FormationSetMode.NONE);
			Assert.Null(manager.m_selected_sim_ship);
		}

		[Fact]
		public void DockShipIsUpgradedThroughTheServerAndAPlacedShipTakesItsNewLevel()
		{
			var player = Login("dev-part04-upgrade");
			long key = FirstShipKey(player);
			int level = UserDataManager.Ships[key].level;
			player.AddItem(17, UserDataManager.Ships[key].ship_id, 3);	// the drawings the two levels ask
			var manager = new GameObject("fleet-upgrade").AddComponent<FleetSetManager>();

			manager.StartUpgradeUserShipInDock(key);
			Frames(() => UserDataManager.Ships[key].level == level + 1);

			manager.BuildTempUserShip(key);
			SimShip placed = manager.GetSimShip(key);
			Assert.Same(placed, manager.m_selected_sim_ship);
			bool done = false;
			manager.StartUpgradeUserShip(placed, () => done = true);
			Frames(() => done);
			Assert.Equal(level + 2, placed.m_ship_level);
		}

		// For a guild chain quest: its start request's reply builds the enemy side.
		[Fact]
		public void AGuildChainBattleStartsAgainstTheQuestsFleet()
		{
			TestBoot.IntoHomePort();
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			QuestUtil.SetLastQuest(5);	// the guild chain quest
			GameWork.s_btl_start_data = new BtlStartData();
			GameWork.s_btl_start_data.Init();
			SvShipAllData ship = UserDataManager.Ships.Values.First();
			UserDataManager.InsertHeroToShip(ship.key, UserDataManager.Heroes.Values.First(), null);
			BtlStart.SetPlayerData(out GameWork.s_btl_start_data.player_data[0], new[] { ship }, "me", Vector3.zero, 0f);
			GameWork.s_map_start_data.m_is_guild_chain_battle = false;
			BtlStart.StartQuestBattle(5);
			FramesUntil(() => GameWork.s_map_start_data.m_is_guild_chain_battle);
			Assert.NotEmpty(GameWork.s_btl_start_data.player_data[1].ship_data);
			Host.Reset();
		}

		// For a quest of two rounds: the first round won, the next round's request brings its fleet and the battle goes on.
		[Fact]
		public void AWonRoundOfAChainQuestGoesOnToTheNextRound()
		{
			IntoQuestBattle(AUTO_MODE.ON);
			BtlMain battle = BtlMain.GetBtlMain();
			battle.m_start_data.chain_round_end = 2;	// the test's own call: quest 1 has two rounds
			FramesUntil(() => BtlMain.GetBtlMain() != battle && BtlMain.GetBtlMain()?.m_mode == BATTLE_MODE.BATTLE, 6000);
			Assert.Equal("next_enemy", SceneManager.CurrentScene?.name);
			Assert.Equal(1, BtlMain.GetBtlMain().m_start_data.round);
			Assert.NotEmpty(BtlMain.GetBtlMain().m_start_data.player_data[1].ship_data);
			Host.Reset();
		}

		// For PvP: an opponent found, the recommended deck sent, the next enemy bought
		// in the battle, the battle won (the test sinks the enemy fleet), and the result shows the
		// league points the end answers.
		[Fact]
		public void APvPBattleWonShowsTheLeaguePointsOfItsEnd()
		{
			var player = TestBoot.IntoHomePort();
			Login("dev-part04-pvp-result-opponent");	// after the boot, as IntoQuestBattle's helper
			player.IngameTutorial = -1;
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			int before = TestServers.Server.ArenaOf(player).LeaguePoint;
			BtlMain earlier = IntoPvPEnemySelect();
			// the next enemy button's dialog: its yes pays the next search's gold and the battle goes on against the next opponent
			long gold = player.Gold;
			Tap(BtlUI.Instance, "m_select_btn");
			Host.Frame();
			UnityEngine.Object.FindObjectsOfType<DialogBase>().Single().m_confirm.m_btn_accept.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			FramesUntil(() => BtlMain.GetBtlMain() != earlier && BtlMain.GetBtlMain()?.m_mode == BATTLE_MODE.BATTLE);
			Assert.Equal("next_enemy", SceneManager.CurrentScene?.name);
			Assert.Equal(gold - StandInServer.PvPCostGold, player.Gold);
			BtlMain battle = BtlMain.GetBtlMain();
			foreach (Ship ship in battle.GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship) {
				ship.ForceDead();
			}
			UIResultPvP result = null;
			FramesUntil(() => (result = UnityEngine.Object.FindObjectsOfType<UIResultPvP>().FirstOrDefault()) != null);
			int after = TestServers.Server.ArenaOf(player).LeaguePoint;
			Assert.Equal(before + StandInServer.PvPWinPoint, after);
			Assert.Equal(after + " ([ffff00]+" + StandInServer.PvPWinPoint + "[-])", result.m_rank_point_label.text);
			Assert.Equal(new[] { "sim" }, ScenesAfterTheResult());
			// The chart opened next is no quest's return: it takes taps, with no quest's rewards to show.
			MapMain map = Part05HomeTests.IntoMap("map");
			FramesUntil(() => !map.IsProcExec());
			Assert.False(map.IsProcExec());
			Host.Reset();
		}

		// From the home port, the PvP window's search as BtlStart makes it: the sortie's auto decks are
		// started, and the battle waits on its enemy select; gives that battle.
		static BtlMain IntoPvPEnemySelect()
		{
			BtlMain earlier = BtlMain.GetBtlMain();	// an earlier test's battle
			BtlStart.GetPvPOpponent(false);
			FramesUntil(() => SortieSelectWindow.Instance != null);
			AutoSelect(SortieSelectWindow.Instance);
			Tap(SortieSelectWindow.Instance, "m_start_button");
			FramesUntil(() => BtlMain.GetBtlMain() != earlier && BtlMain.GetBtlMain()?.m_mode == BATTLE_MODE.PVP_GA_SELECT_ENEMY);
			return BtlMain.GetBtlMain();
		}

		// For a PvP battle lost after a quest (the quest the map's quest list set last
		// stays set, the test's own call): the fleet sunk (by the test), no continue is offered (a
		// continue is a quest battle's), and the result shows the league points the loss took.
		[Fact]
		public void APvPBattleLostAfterAQuestOffersNoContinueAndShowsThePointsLost()
		{
			var player = TestBoot.IntoHomePort();
			Login("dev-part04-pvp-result-opponent");
			player.IngameTutorial = -1;
			TestServers.Server.ArenaOf(player).LeaguePoint = 100;
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone, 12000);
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			QuestUtil.SetLastQuest(1);
			BtlMain battle = IntoPvPEnemySelect();
			Tap(BtlUI.Instance, "m_start_btn");
			FramesUntil(() => battle.m_mode == BATTLE_MODE.BATTLE);
			foreach (Ship ship in battle.GetBtlPlayer(PLAYER_TYPE.PLAYER).m_ship) {
				ship.ForceDead();
			}
			UIResultPvP result = null;
			FramesUntil(() => BtlUI.Instance.m_is_giveup_open || (result = UnityEngine.Object.FindObjectsOfType<UIResultPvP>().FirstOrDefault()) != null);
			Assert.False(BtlUI.Instance.m_is_giveup_open);
			Assert.Equal(100 - StandInServer.PvPLosePoint, TestServers.Server.ArenaOf(player).LeaguePoint);
			Assert.Equal((100 - StandInServer.PvPLosePoint) + " ([9393ff]-" + StandInServer.PvPLosePoint + "[-])", result.m_rank_point_label.text);
			Host.Reset();
		}

		// For the grand arena: from the PvP window's grand arena button the auto decks
		// are sent; each round won (the test sinks the enemy fleet) shows its round result, whose
		// next starts the next round; two rounds won end the match with the result of the win.
		[Fact]
		public void AGrandArenaMatchIsFoughtRoundByRoundToItsResult()
		{
			var p = TestBoot.IntoHomePort();
			Login("dev-part04-ga-opponent");
			p.IngameTutorial = -1;
			for (int i = 1; i <= 2; i++) {	// a hero for each deck (the test's own call)
				p.Heroes.Add(new System.Collections.Generic.Dictionary<string, object>(p.Heroes[0]) { ["user_hero_id"] = 900000L + p.UserId * 10 + i });
			}
			Host.Reset();
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			SingletonBase<TutorialManager>.Instance.ForceSuspendTutorial();
			int before = TestServers.Server.ArenaOf(p).LeaguePoint;
			BtlMain earlier = BtlMain.GetBtlMain();	// an earlier test's battle
			var select = PvPBattleSelectWindow.Open(null);
			FramesUntil(() => ((UIEventListener)typeof(PvPBattleSelectWindow).GetField("m_button_ga", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(select)).onClick != null);
			Tap(select, "m_button_ga");
			Host.Frame();
			Tap(GrandAreanaSettingWindow.Instance, "m_button_auto");
			Tap(GrandAreanaSettingWindow.Instance, "m_button_start");
			for (int round = 0; round < 2; round++) {
				FramesUntil(() => BtlMain.GetBtlMain() != earlier && BtlMain.GetBtlMain()?.m_mode == BATTLE_MODE.BATTLE && BtlMain.GetBtlMain().m_start_data.round == round);
				earlier = BtlMain.GetBtlMain();
				Assert.Equal(round == 0 ? "battle" : "next_enemy", SceneManager.CurrentScene?.name);
				Assert.Same(GameWork.s_btl_start_data.ga_player_data[round][0], BtlMain.GetBtlMain().m_start_data.player_data[0]);	// the round's own deck
				// the next enemy and start buttons are hidden in the fight, with their captions
				Assert.False(BtlUI.Instance.m_select_label.gameObject.activeInHierarchy || BtlUI.Instance.m_start_btn_label.gameObject.activeInHierarchy);
				foreach (Ship ship in BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY).m_ship) {
					ship.ForceDead();
				}
				UIResultGrandArenaRound shown = null;
				FramesUntil(() => (shown = UnityEngine.Object.FindObjectsOfType<UIResultGrandArenaRound>().FirstOrDefault(r => !(r is UIResultGrandArena))) != null);
				Tap(shown, "m_button_next");
			}
			UIResultGrandArena result = null;
			FramesUntil(() => (result = UnityEngine.Object.FindObjectsOfType<UIResultGrandArena>().FirstOrDefault()) != null);
			Assert.True(result.IsWin);
			// no next button of its own beside the result window's, which alone moves on
			Assert.Null(typeof(UIResultGrandArenaRound).GetField("m_button_next", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(result));
			Assert.Equal(new[] { 1, 1, -1 }, GameWork.s_btl_start_data.ga_win);
			Assert.Equal(before + StandInServer.PvPWinPoint, TestServers.Server.ArenaOf(p).LeaguePoint);
			// the result's next goes back to the home port, not into the battle scene the rounds replaced
			Assert.Equal(new[] { "sim" }, ScenesAfterTheResult());
			Host.Reset();
		}

		// Taps the result's next button until the home port is reached; gives the scenes passed on the way.
		static string[] ScenesAfterTheResult()
		{
			var seen = new System.Collections.Generic.List<string>();
			FramesUntil(() => {
				if (BtlMain.GetBtlMain()?.m_ui_result?.m_next_button.gameObject.activeInHierarchy == true) {
					Tap(BtlMain.GetBtlMain().m_ui_result, "m_next_button");
				}
				string scene = SceneManager.CurrentScene?.name;
				if (scene != "next_enemy" && (seen.Count == 0 || seen[^1] != scene)) {
					seen.Add(scene);
				}
				return scene == "sim" && SceneManager.IsDone;
			});
			return seen.ToArray();
		}
	}
}
