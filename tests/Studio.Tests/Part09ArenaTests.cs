using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// League, ranking, PvP, grand arena, chat, friends, achievements: each from the home
	/// port, then the rules they rest on (chat store, friend search input, GA deck on the fleet, opening
	/// rows, league button lock, ranking line-up cache, chat profile cache, grand arena trophy).
	/// </summary>
	public class Part09ArenaTests
	{
		// SvFriendProfileData.status as FriendWindow.FriendStatus reads it.
		const int Received = 2, Friend = 3;

		// Runs Host frames until done says so; past the frame budget, frames go on for a while in wall
		// time (the servers answer in wall time, which a loaded machine stretches).
		static void Frames(Func<bool> done, int frames = 600)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; !done() && (i < frames || clock.ElapsedMilliseconds < 30000); i++)
			{
				Host.Frame();
				Thread.Sleep(1);
			}
			Assert.True(done());
		}

		static void Tap(Component button)
		{
			button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		static T[] Live<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>();
		}

		// The home port's mission button, badged while a reward waits, opens the daily tab, where a completed mission's reward is received; the achievement tab lists the
		// achievements, and a reached one's reward is received through its cell; so is a weekly
		// mission's on the weekly tab.
		[Fact]
		public void AchievementsAreListedByTabAndAReachedRewardReceived()
		{
			var p = TestBoot.IntoHomePort();
			p.ClearedQuests.Add(1);
			Host.Reset();	// a restart takes the reward waiting in with the player's data: the home port's mission button is badged
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			var badge = Field<GameObject>(SimNewBadgeManager.Instance, "m_misison_badge");
			Frames(() => badge.activeSelf);
			// The window closed while its lists are asked for leaves the badge on.
			AchievementWindow.CreateAndOpen(0).GetComponent<AchievementTabWindow>().Close();
			Frames(() => Live<AchievementWindow>().Length == 0);
			Assert.True(badge.activeSelf);
			int cp = p.Cp;
			var tabs = AchievementWindow.CreateAndOpen(0).GetComponent<AchievementTabWindow>();
			Frames(() => Live<DailyEventCell>().Length > 0 && tabs.m_toggle_marks[2].activeSelf);
			// Each reward cell's icon shows what the server pays: the daily mission's gold, the achievement's and weekly mission's CP.
			var connector = Field<ConnectBase>(tabs.GetComponent<AchievementWindow>(), "m_Connector");
			var daily = Live<DailyEventCell>().Single(c => Field<SvDailyMission>(c, "m_mission").is_completed == 1);
			Assert.Equal(ItemDef.GOLD, RewardIcon(daily));
			long gold = p.Gold;
			Frames(() => !connector.IsConnecting);
			Tap(Field<UIEventListener>(daily, "m_reward_button"));
			Frames(() => p.Gold == gold + 100);

			Tap(tabs.m_toggles[2]);
			Frames(() => Live<AchievementCell>().Length > 0 && Live<DailyEventCell>().Length == 0);
			var rewards = Live<AchievementCell>().Select(c => Field<UIEventListener>(c, "m_reward_button")).ToArray();
			Assert.Equal(3, rewards.Length);
			var reward = rewards.Single(r => r.GetComponent<UIButton>().isEnabled);
			Assert.Equal(ItemDef.CP, RewardIcon(Live<AchievementCell>()[Array.IndexOf(rewards, reward)]));
			// A tap while the window still waits for a reply is dropped.
			Frames(() => !connector.IsConnecting);
			Tap(reward);
			Frames(() => p.Cp == cp + 10);
			Frames(() => !reward.GetComponent<UIButton>().isEnabled);

			// The weekly tab lists the weekly missions in their own cells, whose reward goes to the weekly route.
			Tap(tabs.m_toggles[1]);
			Frames(() => Live<WeeklyEventCell>().Length == 3);
			Host.Frame();	// the cells start
			var weekly = Live<WeeklyEventCell>().Single(c => Field<SvDailyMission>(c, "m_mission").is_completed == 1);
			Assert.Equal(ItemDef.CP, RewardIcon(weekly));
			Tap((UIEventListener)typeof(DailyEventCell).GetField("m_reward_button", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(weekly));
			Frames(() => p.ReceivedMissions.Contains(1) && p.Cp == cp + 20);
			// Closed with no reward left waiting, the window takes the badge away.
			Tap(tabs.m_full_window.m_close_button);
			Frames(() => !badge.activeSelf);
			Host.Reset();
		}

		// The PvP button's battle select shows the player's PvP league rank; its PvP button
		// finds an opponent and the league points a win or a loss brings, and opens the sortie; its menu's
		// log button, badged while a defence log is unread, lists the defence logs, and a defence's revenge button marks them read and opens
		// the sortie against that raider, whose fleet is fought in a revenge battle for one PvP cost (with no gold held).
		[Fact]
		public void PvPSelectShowsTheRankAndItsLogWindowTakesRevengeOnARaider()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-pvp-rival").client.Dispose();
			var raider = OtherPlayer("arena-pvp-raider");
			raider.client.Dispose();
			var state = TestServers.Server.ArenaOf(p);
			state.LeaguePoint = 1000000;
			state.PvPDefenceLogs.Clear();
			state.PvPDefenceLogs.Add(new Dictionary<string, object> { ["defence_log_id"] = 7L, ["name"] = "raider", ["user_id"] = raider.player.UserId, ["level"] = 3, ["rank_point"] = 10, ["is_succeed"] = 1,
				["gold"] = 5, ["food"] = 6, ["star"] = 1, ["rank_point_changed"] = 1, ["is_new"] = 1, ["battle_date"] = 100L, ["can_replay"] = 0, ["replay_cmd"] = "", ["revenge_type"] = 0 });
			Host.Reset();	// a restart takes the unread log's badge in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			var window = PvPBattleSelectWindow.Open(null);
			var cell = Field<LeagueTopCell>(window, "m_cell_pvp");
			var badge = Field<GameObject>(window.PvPMenu, "m_log_badge");
			Frames(() => cell.m_info_parts[0].activeSelf && badge.activeSelf);
			Assert.Equal("1", cell.m_rank.text);
			state.LeaguePoint = 500;

			var opponent = TestServers.Server.PlayersByAccount.Values.Where(o => o != p).OrderBy(o => o.UserId).First();
			Assert.NotEqual(raider.player, opponent);
			Tap(Field<UIEventListener>(window, "m_button_pvp"));
			Frames(() => SortieSelectWindow.Instance != null);
			Assert.Equal(opponent.UserId, GameWork.s_btl_start_data.pvp_oponent_param.user_id);
			// The points a win or a loss brings go from the league's point.
			Assert.Equal(500 + Servers.StandInServer.PvPWinPoint, GameWork.s_btl_start_data.pvp_point_data.win_my_rank_point);
			Assert.Equal(500 - Servers.StandInServer.PvPLosePoint, GameWork.s_btl_start_data.pvp_point_data.lose_my_rank_point);
			state.LeaguePoint = 0;

			// The log window closed while its logs are asked for leaves the unread log's badge on.
			PvPLogWindow.CreateAndOpen().Close();
			Frames(() => Live<PvPLogWindow>().Length == 0);
			Host.Frame();
			Assert.True(badge.activeSelf);
			Tap(Field<UIEventListener>(window.PvPMenu, "m_log_button"));
			Frames(() => Live<PvPLogCell>().Length == 1);
			var log = Live<PvPLogCell>()[0];
			Assert.Equal("raider", Field<UILabel>(log, "m_name").text);
			var sortie = SortieSelectWindow.Instance;
			Tap(Field<UIButton>(log, "m_button_revenge"));
			Frames(() => (int)state.PvPDefenceLogs[0]["is_new"] == 0 && !badge.activeSelf);
			Frames(() => SortieSelectWindow.Instance != null && SortieSelectWindow.Instance != sortie);
			Assert.Equal(raider.player.UserId, GameWork.s_btl_start_data.pvp_oponent_param.user_id);

			sortie = SortieSelectWindow.Instance;
			p.Gold = 0;	// a battle takes no gold (the sortie shows and checks none)
			Tap(Field<UIEventListener>(sortie, "m_auto_select_button"));
			Host.Frame();
			Tap(Field<DialogBase>(sortie, "m_auto_select_dialog").m_noYes.m_btn_accept);
			Frames(() => UserDataManager.Ships.Values.Any(s => s.sortie_index != -1 && s.soldiers.Length > 0));
			// The cost half way to its next point (the test's own call): the point under way keeps its time.
			var arena = TestServers.Server.ArenaOf(p);
			long full = arena.PvPCostMaxTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Servers.StandInServer.PvPCostRecoverySec * 500L;
			Tap(sortie.m_start_button);
			Frames(() => BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE, 3000);
			Assert.True(BtlMain.GetBtlMain().IsRevengeBattle());
			Assert.Equal(Servers.StandInServer.PvPCostMax - 2, arena.PvPCost);
			Assert.Equal(full + Servers.StandInServer.PvPCostRecoverySec * 1000L, arena.PvPCostMaxTime);
			Host.Reset();
		}

		// Logs: a PvP battle's end (the request the result screen sends) is logged as the
		// player's attack, which the log window's attack tab lists, and as the opponent's defence;
		// the league window's replay log lists it.
		[Fact]
		public void PvPBattleEndIsLoggedAsTheAttackAndTheOpponentsDefence()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-pvp-logged").client.Dispose();
			var opponent = TestServers.Server.PlayersByAccount.Values.Where(o => o != p).OrderBy(o => o.UserId).First();
			var window = PvPBattleSelectWindow.Open(null);
			var button = Field<UIEventListener>(window, "m_button_pvp");
			Frames(() => button.onClick != null);
			Tap(button);
			Frames(() => SortieSelectWindow.Instance != null);
			Assert.NotNull(Run(GameConsumePvPCostRequest.Create()));
			TestServers.Server.LeagueReplayLogs.Clear();
			Assert.NotNull(Run(GameEndPvPBattleRequest.Create(1, 1, 3, 0, 0, 90, "pvp battle", "", "", "", "", "", "", "")));
			Assert.Equal(p.UserId, (int)TestServers.Server.ArenaOf(opponent).PvPDefenceLogs.Last()["user_id"]);

			Tap(Field<UIEventListener>(window.PvPMenu, "m_log_button"));
			Frames(() => PvPLogWindow.Instance != null);
			Host.Frame();
			Tap(PvPLogWindow.Instance.m_window.m_toggles[1]);
			Frames(() => Live<PvPLogCell>().Length == 1);
			Assert.Equal(opponent.Name ?? opponent.Account, Field<UILabel>(Live<PvPLogCell>()[0], "m_name").text);

			// The league window's replay log lists the battle, replayed with its command.
			Tap(Field<UIEventListener>(window.PvPMenu, "m_ranking_button"));
			Frames(() => Live<LeagueRankingCell>().Length > 0);
			Tap(Field<UIButton>(Live<UILeagueButton>().Single(b => b.name == "m_button_replaylog"), "m_button"));
			Frames(() => Live<LeagueReplayLogCell>().Length == 1);
			Assert.Equal(opponent.Name ?? opponent.Account, Field<SvLeagueReplayLog>(Live<LeagueReplayLogCell>()[0], "m_replay_log").def_player.name);
			Tap(Field<UIButton>(Live<LeagueReplayLogCell>()[0], "m_button_replay"));
			Assert.Equal("pvp battle", GameWork.s_btl_start_data.replay_cmd);
			Host.Reset();
		}

		// Revenge once: a revenge fought to its end, in PvP as in the grand arena, marks
		// the defence log it avenged, whose revenge button each log window then disables; the battle select closes.
		[Fact]
		public void ADefenceLogAvengedIsNotOfferedForRevengeAgain()
		{
			var p = TestBoot.IntoHomePort();
			var raider = OtherPlayer("arena-avenged");
			raider.client.Dispose();
			var state = TestServers.Server.ArenaOf(p);
			foreach (var logs in new[] { state.PvPDefenceLogs, state.GADefenceLogs })
			{
				logs.Clear();
				logs.Add(new Dictionary<string, object> { ["defence_log_id"] = 10L, ["name"] = "raider", ["user_id"] = raider.player.UserId, ["level"] = 3, ["rank_point"] = 10, ["is_succeed"] = 1,
					["gold"] = 5, ["food"] = 6, ["rank_point_changed"] = 1, ["is_new"] = 0, ["battle_date"] = 100L, ["can_replay"] = 0, ["round_log_data"] = new List<object>(), ["revenge_type"] = 0 });
			}
			Assert.NotNull(Run(GameReadyPvPBattleRequest.Create(10, 0)));
			Assert.NotNull(Run(GameEndPvPBattleRequest.Create(1, 1, 3, 0, 0, 90, "", "", "", "", "", "", "", "")));
			Assert.NotNull(Run(GameReadyGABattleRequest.Create(10, 0)));
			Assert.NotNull(Run(GameEndGABattleRequest.Create(1, 1, 1, -1, 0, 0, 90, "", "", "", "", "")));
			state.LeaguePoint = 0;

			var window = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(Field<UIEventListener>(window.PvPMenu, "m_log_button"));
			Frames(() => Live<PvPLogCell>().Length == 1);
			Assert.False(Field<UIButton>(Live<PvPLogCell>()[0], "m_button_revenge").isEnabled);
			Tap(Field<UIEventListener>(window.GAMenu, "m_log_button"));
			Frames(() => Live<GrandArenaLogCell>().Length == 1);
			Assert.False(Field<UIButton>(Live<GrandArenaLogCell>()[0], "m_button_revenge").isEnabled);
			// Opened with no callback (as the home port's PvP button opens it), the window closes.
			window.Close();
			Frames(() => window == null);
			Host.Reset();
		}

		// The next enemy: a PvP search after the first, as the battle's next enemy button sends
		// it, costs the gold the search before it answered, which the player's data then holds, and
		// brings another opponent; with less gold it is refused.
		[Fact]
		public void PvPNextEnemyCostsTheGoldTheSearchBeforeAnswered()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-pvp-next").client.Dispose();
			OtherPlayer("arena-pvp-next-2").client.Dispose();
			long gold = p.Gold;
			var first = (GameReadyPvPBattleResponse)Run(GameReadyPvPBattleRequest.Create(0, 0));
			Assert.Equal(gold, p.Gold);
			var next = (GameReadyPvPBattleResponse)Run(GameReadyPvPBattleRequest.Create(0, 1));
			Assert.Equal((gold - first.next_ready_req_gold, gold - first.next_ready_req_gold), (p.Gold, UserDataManager.Param.gold));
			// It brings another opponent, as does the grand arena's.
			Assert.NotEqual(first.opponent_data.param.user_id, next.opponent_data.param.user_id);
			Assert.NotEqual(((GameReadyGABattleResponse)Run(GameReadyGABattleRequest.Create(0, 0))).opponent_data.param.user_id,
				((GameReadyGABattleResponse)Run(GameReadyGABattleRequest.Create(0, 1))).opponent_data.param.user_id);
			// With less gold than that and no gems to make it up, the search is refused and takes none.
			(p.Gold, p.CpFree) = (Servers.StandInServer.PvPCostGold - 1, 0);
			Assert.Null(Run(GameReadyPvPBattleRequest.Create(0, 1)));
			Assert.Equal(Servers.StandInServer.PvPCostGold - 1, p.Gold);
			p.Gold = gold;
			Host.Reset();
		}

		// A request sent as the program sends it; its response, or null when refused.
		static ServerWebResponse Run(ServerWebRequestFunctions funcs)
		{
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = ok ? r : null; }, false, true, r => true, r => true);
			Frames(() => success != null);
			return response;
		}

		// The PvP menu's ranking button opens the league window, which takes the league's term
		// and lists its players by point, the player first once on top, another's row opening that
		// player's info; the league's reward button lists its rewards, its replay log button the
		// league's battles, one replayed from its log (one that can't be, locked).
		[Fact]
		public void LeagueWindowFromThePvPMenuListsTheTermsPlayersByPoint()
		{
			var p = TestBoot.IntoHomePort();
			TestServers.Server.ArenaOf(p).LeaguePoint = 2000000;
			p.Heroes[0]["level"] = 7;
			var (second, client) = OtherPlayer("arena-league-second");
			Post(client, "game/InputUserName.do", ("user_name", "Ola Wren"));
			client.Dispose();
			TestServers.Server.ArenaOf(second).LeaguePoint = 1000000;
			var window = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(Field<UIEventListener>(window.PvPMenu, "m_ranking_button"));
			// Before the term is in, no league button shows to be tapped (a tap would find no term).
			Assert.Empty(Live<UILeagueButton>());
			Frames(() => Live<LeagueRankingCell>().Any(c => Field<int>(c, "m_index") == 1));
			var top = Live<LeagueRankingCell>().Single(c => Field<int>(c, "m_index") == 0);
			Assert.Equal(p.Account, Field<UILabel>(top, "m_name").text);
			Assert.True(Field<GameObject>(top, "m_player_frame").activeSelf);
			// The row shows the hero leading the player's fleet.
			Assert.Equal(7, Field<HeroIcon>(top, "m_hero_icon").UserData.level);

			// The player's own row opens its info with no visit nor friend button.
			Tap(Field<UIButton>(top, "m_cell_button"));
			Frames(() => Live<LeagueRankingPlayerInfo>().Length == 1);
			var own = Live<LeagueRankingPlayerInfo>()[0];
			Assert.DoesNotContain(Field<UIButton[]>(own, "m_button_visit").Append(Field<UIButton>(own, "m_button_friend")), b => b.gameObject.activeInHierarchy);
			own.Close();
			Frames(() => Live<LeagueRankingPlayerInfo>().Length == 0);
			// Another player's row opens that player's info.
			Tap(Field<UIButton>(Live<LeagueRankingCell>().Single(c => Field<int>(c, "m_index") == 1), "m_cell_button"));
			Frames(() => Live<LeagueRankingPlayerInfo>().Length == 1);
			Assert.Equal("Ola Wren", Field<UILabel>(Live<LeagueRankingPlayerInfo>()[0], "m_name").text);	// the name it gave itself

			// The league's reward button lists the league's rewards by rank.
			var reward = Live<UILeagueButton>().Single(b => b.name == "m_button_reward");
			Tap(Field<UIButton>(reward, "m_button"));
			Frames(() => Live<RankingRewardCell>().Length == 1);
			Assert.Equal("100", Live<RankingRewardCell>()[0].m_item_name1.text.Split('×')[1]);
			Assert.False(top.gameObject.activeInHierarchy);	// the ranking's rows give way to the rewards

			var logs = TestServers.Server.LeagueReplayLogs;
			logs.Clear();
			logs.Add(new Dictionary<string, object> { ["log_id"] = 1L, ["can_replay"] = 1, ["battle_date"] = 100L,
				["atk_player"] = new Dictionary<string, object> { ["user_id"] = p.UserId, ["name"] = p.Account, ["level"] = 1, ["is_win"] = 1, ["rank"] = 1 },
				["def_player"] = new Dictionary<string, object> { ["user_id"] = 1, ["name"] = "defender", ["level"] = 1, ["is_win"] = 0, ["rank"] = 2 },
				["pvp_log"] = new Dictionary<string, object> { ["replay_cmd"] = "league battle", ["atk_party"] = p.Ships, ["def_party"] = p.Ships } });
			// ... and one that can't be replayed, whose replay button is locked.
			logs.Add(new Dictionary<string, object>(logs[0]) { ["log_id"] = 2L, ["can_replay"] = 0 });
			Tap(Field<UIButton>(Live<UILeagueButton>().Single(b => b.name == "m_button_replaylog"), "m_button"));
			Frames(() => Live<LeagueReplayLogCell>().Length == 2);
			var cells = Live<LeagueReplayLogCell>().OrderBy(c => Field<SvLeagueReplayLog>(c, "m_replay_log").log_id).ToArray();
			Assert.False(Field<UIButton>(cells[1], "m_button_replay").isEnabled);
			Tap(Field<UIButton>(cells[0], "m_button_replay"));
			Assert.Equal("league battle", GameWork.s_btl_start_data.replay_cmd);
			logs.Clear();
			TestServers.Server.ArenaOf(p).LeaguePoint = 0;
			TestServers.Server.ArenaOf(second).LeaguePoint = 0;
			Host.Reset();
		}

		// The grand arena league window's battle button opens the attack setting, whose ranking
		// button opens the league window again in place of the one before, every time; a player's info there visits the player.
		[Fact]
		public void LeagueWindowOpenedFromTheSettingReplacesTheOneBefore()
		{
			TestBoot.IntoHomePort();
			var (other, client) = OtherPlayer("arena-league-visited");
			client.Dispose();
			TestServers.Server.ArenaOf(other).LeaguePoint = 3000000;
			var window = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(Field<UIEventListener>(window.GAMenu, "m_ranking_button"));
			for (int i = 0; i < 2; i++)
			{
				var league = Live<LeagueRankingWindow>().Single();
				Frames(() => Live<LeagueRankingCell>().Length > 0);
				EventDelegate.Execute(Field<UIButton>(league, "m_button_battle").onClick);
				Field<UIEventListener>(GrandAreanaSettingWindow.Instance, "m_button_ranking").onClick(null);
				Frames(() => league == null && Live<LeagueRankingWindow>().Length == 1);
			}
			// Another player's info: its visit button goes to that player's home port.
			Frames(() => Live<LeagueRankingCell>().Any(c => Field<UILabel>(c, "m_name").text == "arena-league-visited"));
			Tap(Field<UIButton>(Live<LeagueRankingCell>().First(c => Field<UILabel>(c, "m_name").text == "arena-league-visited"), "m_cell_button"));
			Frames(() => Live<LeagueRankingPlayerInfo>().Length == 1);
			Tap(Field<UIButton[]>(Live<LeagueRankingPlayerInfo>()[0], "m_button_visit")[1]);	// (the player's own league: the second button row)
			Frames(() => SceneManager.CurrentScene?.name == "sim_friend" && FriendSimMain.GetFriendSimMain != null && SceneManager.IsDone);
			Assert.Equal("arena-league-visited", UserDataManager.Param.name);
			TestServers.Server.ArenaOf(other).LeaguePoint = 0;
			Host.Reset();
		}

		// The result: a league term has ended with the player moved up a league; once the
		// battle select has read the league (its menu marks the result unseen), the way back into
		// the home port plays the result direction, whose OK button leads to the next term's
		// dialog, whose button shows the league's rewards; closed, the home port's dialogs end.
		[Fact]
		public void LeagueResultIsPlayedOnTheWayBackIntoTheHomePort()
		{
			var p = TestBoot.IntoHomePort();
			// ... and the grand arena's tutorial done: its league, with no result of its own, is not checked.
			p.IngameTutorial |= 1L << (int)TutorialIngameDef.MAP_PvP | 1L << (int)TutorialIngameDef.SIM_GADefenseSetting;
			var before = new Dictionary<string, object> { ["term_id"] = 1, ["league_id"] = 2, ["rank"] = 7, ["point"] = 30 };
			TestServers.Server.ArenaOf(p).LeagueResult = new Dictionary<string, object> { ["before"] = before,
				["after"] = new Dictionary<string, object>(before) { ["league_id"] = 1 }, ["start"] = 0L, ["end"] = 0L };
			Host.Reset();	// a restart takes the tutorial's progress in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());

			PvPBattleSelectWindow.Open(null);
			Frames(() => UserDataManager.LeaguePvP != null && UserDataManager.LeaguePvP.check_result == 1);
			// Into the home port as the title goes there.
			SceneManager.ChangeScene("sim", SceneManager.Type.Object, false, true, false, true, true, true, new KeyValuePair<string, object>[0]);
			Frames(() => Live<LeagueRankingResultDirection>().Length == 1);
			var direction = Live<LeagueRankingResultDirection>()[0];
			Assert.Equal(LeagueUtil.GetRankText(7), Field<UILabel>(direction, "m_rank").text);
			Assert.Null(TestServers.Server.ArenaOf(p).LeagueResult);
			Tap(Field<UIButton>(direction, "m_button_ok"));
			Frames(() => Live<DialogBase>().Length == 1);
			Tap(Live<DialogBase>()[0].m_confirm.m_btn_accept);
			Frames(() => Live<LeagueRankingWindow>().Length == 1);
			// The window closed, the home port's dialogs go on to their end.
			Host.Frame();
			Live<LeagueRankingWindow>()[0].CloseWindow();
			Frames(() => !DialogInsertionManager.Instance.IsAnyDialogActive);
			Host.Reset();
		}

		// The home port's ranking window lists the players of its ranking by point, with the
		// player's own row pinned; its near tab lists the players around the player (not the player alone), its reward tab
		// the rewards, and its sort button changes the ranking; the guild's ranking lists the guilds.
		[Fact]
		public void RankingWindowListsItsTabsAndChangesTheRanking()
		{
			var p = TestBoot.IntoHomePort();
			TestServers.Server.ArenaOf(p).LeaguePoint = 2000000;
			var (next, client) = OtherPlayer("arena-ranked-next");
			client.Dispose();
			TestServers.Server.ArenaOf(next).LeaguePoint = 1999999;
			var ranking = RankingWindow.OpenPlayerRanking(RankingCountTypeDef.NONE, 0);
			var total = Field<UIDynamicContent>(ranking, "m_total_ranking_list");
			Frames(() => total.GetComponentsInChildren<RankingCell>().Any(c => Field<int>(c, "m_index") == 0));
			var first = total.GetComponentsInChildren<RankingCell>().Single(c => Field<int>(c, "m_index") == 0);
			Assert.Equal(p.Account, Field<UILabel>(first, "m_name").text);
			// Its time is of this year (the server's times are in msec), as is the reward tab's reward period below.
			Assert.Contains(DateTime.UtcNow.Year + "/", Field<UILabel>(first, "m_time").text);
			Assert.Equal(p.Account, Field<UILabel>(Field<Transform>(ranking, "m_player_node_total_ranking").GetComponentInChildren<RankingCell>(), "m_name").text);
			Assert.DoesNotContain(ranking.GetComponent<RankingTabListWindow>().m_toggle_marks, mark => mark.activeInHierarchy);	// no tab marked (the window marks none)

			Tap(ranking.GetComponent<RankingTabListWindow>().m_toggles[1]);
			var near = Field<UIDynamicContent>(ranking, "m_player_ranking_list");
			Frames(() => near.GetComponentsInChildren<RankingCell>().Any(c => Field<UILabel>(c, "m_name").text == p.Account));
			// ... with the player next to it.
			Assert.Contains(near.GetComponentsInChildren<RankingCell>(), c => Field<UILabel>(c, "m_name").text == "arena-ranked-next");
			Assert.False(first.gameObject.activeInHierarchy);	// the total tab's cell
			Assert.False(Field<RankingCell>(ranking, "m_player_cell_total_ranking").gameObject.activeInHierarchy);	// and its row of the player
			var mine = near.GetComponentsInChildren<RankingCell>().First(c => Field<UILabel>(c, "m_name").text == p.Account);

			// The reward tab shows the ranking's rewards by rank; the sort button picks the next ranking, which is asked for.
			Tap(ranking.GetComponent<RankingTabListWindow>().m_toggles[2]);
			Frames(() => Live<RankingRewardCell>().Length == 1);
			Assert.StartsWith(DateTime.UtcNow.AddDays(7).Year + "/", Field<RankingRewardInfo>(ranking, "m_reward_info").m_reward_duraration.text);
			Assert.False(mine.gameObject.activeInHierarchy);	// the near tab's cell
			var rankings = Field<Dictionary<int, GameGetUserRankingResponse>>(ranking, "m_player_ranking_datas");
			Assert.Equal(new[] { 1 }, rankings.Keys);
			Tap(Field<FilterTypeButton[]>(Field<RankingSortButton>(ranking, "m_sort_button"), "m_filter_button_list")[1].m_toggle);
			Frames(() => rankings.ContainsKey(2) && total.GetComponentsInChildren<RankingCell>().Any(c => Field<int>(c, "m_index") == 0));
			TestServers.Server.ArenaOf(p).LeaguePoint = 0;
			TestServers.Server.ArenaOf(next).LeaguePoint = 0;

			// As the guild top's ranking button (GuildUI_Top.OnRankingButton) opens it: the guild first by guild point.
			var guilds = TestServers.Server.Guilds;
			int id = guilds.Keys.DefaultIfEmpty(0).Max() + 1;
			guilds[id] = new Servers.StandInServer.GameGuild { Id = id, Name = "arena-ranked", GuildPoint = int.MaxValue };
			var guildRanking = RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_POINT, 0);
			var top = Field<UIDynamicContent>(guildRanking, "m_total_ranking_list");
			Frames(() => top.GetComponentsInChildren<RankingCell>().Any(c => Field<int>(c, "m_index") == 0 && Field<UILabel>(c, "m_guild_name").text == "arena-ranked"));
			// under the stand-in's lock: the client may still be asking for its data
			lock (Field<object>(TestServers.Server, "stateLock")) guilds.Remove(id);
			Host.Reset();
		}

		// The grand arena menu's defence button opens the deck setting (closed, it opens again); the auto button fills
		// the three decks, each led by the flagship, and the start button saves them on the server;
		// the menu's log button, badged while a defence log is unread, lists the defence logs, and a log's replay button shows each round's
		// trophy as the defender saw it; a round is replayed in the battle scene.
		[Fact]
		public void GrandArenaDefenceDecksAreSavedAndItsLogsListed()
		{
			var p = TestBoot.IntoHomePort();
			for (int i = 1; i <= 2; i++)
			{
				p.Heroes.Add(new Dictionary<string, object>(p.Heroes[0]) { ["user_hero_id"] = 900000L + p.UserId * 10 + i });
			}
			var logs = TestServers.Server.ArenaOf(p).GADefenceLogs;
			var rounds = new[] { 1, 0, -1 }.Select(result => (object)new Dictionary<string, object> { ["rand_seed"] = 1, ["start_frame"] = 0, ["end_frame"] = 10, ["result"] = result,
				["attack_party"] = p.Ships, ["defence_party"] = p.Ships }).ToList();
			logs.Add(new Dictionary<string, object> { ["defence_log_id"] = 8L, ["name"] = "challenger", ["user_id"] = 1, ["level"] = 3, ["rank_point"] = 10, ["is_succeed"] = 1,
				["gold"] = 5, ["food"] = 6, ["rank_point_changed"] = 1, ["is_new"] = 1, ["battle_date"] = 100L, ["can_replay"] = 1, ["round_log_data"] = rounds, ["revenge_type"] = 0 });
			Host.Reset();	// a restart takes the new heroes and the unread log's badge in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());

			var window = PvPBattleSelectWindow.Open(null);
			var badge = Field<GameObject>(window.GAMenu, "m_log_badge");
			Frames(() => badge.activeSelf);
			Tap(window.GAMenu.m_defense_button);
			var setting = GrandAreanaSettingWindow.Instance;
			Assert.True(setting.IsDefence);
			// Opened with no callback, the setting closes, and the button opens it again.
			setting.Close();
			Frames(() => setting == null);
			Tap(window.GAMenu.m_defense_button);
			setting = GrandAreanaSettingWindow.Instance;
			Host.Frame();
			Tap(Field<UIEventListener>(setting, "m_button_auto"));
			Tap(Field<UIEventListener>(setting, "m_button_start"));
			var decks = TestServers.Server.ArenaOf(p).GADecks;
			Frames(() => decks.ContainsKey(GameDef.DECK_TYPE_GA_DEFENCE));
			long flagship = (long)p.Ships[0]["key"];
			Assert.All(decks[GameDef.DECK_TYPE_GA_DEFENCE].Cast<Dictionary<string, object>>(),
				deck => Assert.Equal(flagship, ((List<Dictionary<string, object>>)deck["deck"]).Single()["ship_id"]));

			// The menu's log button lists the defence logs; closing the log window marks them read.
			Tap(Field<UIEventListener>(window.GAMenu, "m_log_button"));
			Frames(() => Live<GrandArenaLogCell>().Length == 1);
			Assert.Equal("challenger", Field<UILabel>(Live<GrandArenaLogCell>()[0], "m_name").text);
			Tap(Field<UIButton>(Live<GrandArenaLogCell>()[0], "m_button_replay"));
			var replay = Live<GrandArenaReplayWindow>().Single();
			// The attacker won round 1, which the defender lost; round 3 was not fought.
			var trophies = Field<Array>(replay, "m_rounds").Cast<object>().Select(r => Field<GameObject[]>(Field<UIGrandArenaTrophy>(r, "m_trophy"), "m_states")).ToArray();
			Assert.Equal(new[] { (false, true), (true, false), (false, false) }, trophies.Select(states => (states[1].activeSelf, states[2].activeSelf)));
			Assert.False(Field<UIEventListener>(Field<Array>(replay, "m_rounds").GetValue(2), "m_button_replay").GetComponent<UIButton>().isEnabled);
			replay.Close();
			GrandArenaLogWindow.Instance.Close();
			Frames(() => (int)logs[0]["is_new"] == 0 && Live<GrandArenaReplayWindow>().Length == 0 && Live<GrandArenaLogCell>().Length == 0 && !badge.activeSelf);

			// From the log opened again, a fought round's replay button replays the round in the battle scene, which shows its round.
			Tap(Field<UIEventListener>(window.GAMenu, "m_log_button"));
			Frames(() => Live<GrandArenaLogCell>().Length == 1);
			Tap(Field<UIButton>(Live<GrandArenaLogCell>()[0], "m_button_replay"));
			Tap(Field<UIEventListener>(Field<Array>(Live<GrandArenaReplayWindow>().Single(), "m_rounds").GetValue(0), "m_button_replay"));
			Frames(() => BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE, 3000);
			Assert.NotNull(BtlUI.Instance.m_round_start_obj.GetComponent<UIRoundStart>());
			Host.Reset();
		}

		// The defence decks saved: a grand arena search's opponent fights each round with its
		// defence deck of that round, each ship with the hero set on it; a PvP opponent with its defence.
		[Fact]
		public void GrandArenaOpponentFightsEachRoundWithItsDefenceDeck()
		{
			var p = TestBoot.IntoHomePort();
			var (rival, client) = OtherPlayer("arena-ga-decked");
			var heroes = Enumerable.Range(1, 3).Select(i => 900000L + rival.UserId * 10 + i).ToArray();
			rival.Heroes.AddRange(heroes.Select(id => new Dictionary<string, object>(rival.Heroes[0]) { ["user_hero_id"] = id }));
			string ship = rival.Ships[0]["key"].ToString();
			Post(client, "game/SetGADeck.do", ("is_defense", "1"), ("user_ship_id_1", ship), ("user_ship_id_2", ship), ("user_ship_id_3", ship), ("user_hero_id_1", heroes[0].ToString()),
				("user_hero_id_2", heroes[1].ToString()), ("user_hero_id_3", heroes[2].ToString()), ("sortie_index_1", "0"), ("sortie_index_2", "0"), ("sortie_index_3", "0"));
			int searched = TestServers.Server.PlayersByAccount.Values.Where(o => o != p).OrderBy(o => o.UserId).ToList().IndexOf(rival);
			var ready = (GameReadyGABattleResponse)Run(GameReadyGABattleRequest.Create(0, searched));
			Assert.Equal(rival.UserId, ready.opponent_data.param.user_id);
			Assert.Equal(heroes, ready.opponent_data.round_data.Select(r => r.party.Single().soldiers.Single().hero.user_hero_id));
			// So does a PvP search's opponent with its defence formation (set as the PvP menu's defence button sets it).
			Post(client, "game/SetUserFormation.do", ("is_defense", "1"), ("user_ship_id", ship), ("user_hero_id", heroes[1].ToString()), ("sortie_index", "0"));
			var pvp = (GameReadyPvPBattleResponse)Run(GameReadyPvPBattleRequest.Create(0, searched));
			Assert.Equal(heroes[1], pvp.opponent_data.ships.Single().soldiers.Single().hero.user_hero_id);
			// The league's replay log of the battle shows that defence.
			Assert.NotNull(Run(GameEndPvPBattleRequest.Create(1, 1, 3, 0, 0, 90, "", "", "", "", "", "", "", "")));
			var defence = ((List<Dictionary<string, object>>)((Dictionary<string, object>)TestServers.Server.LeagueReplayLogs.Last()["pvp_log"])["def_party"]).Single();
			Assert.Equal(heroes[1], Hero(defence));
			// A grand arena match is logged with each round's decks: the player's attack deck and the rival's defence deck.
			string mine = p.Ships[0]["key"].ToString(), hero = p.Heroes[0]["user_hero_id"].ToString();
			Assert.NotNull(Run(GameSetGADeckRequest.Create(mine, mine, mine, hero, hero, hero, "0", "0", "0", 0)));
			Assert.NotNull(Run(GameReadyGABattleRequest.Create(0, searched)));
			Assert.NotNull(Run(GameEndGABattleRequest.Create(1, 1, 0, 1, 0, 0, 90, "", "", "", "", "")));
			var rounds = ((List<object>)TestServers.Server.ArenaOf(rival).GADefenceLogs.Last()["round_log_data"]).Cast<Dictionary<string, object>>().ToList();
			Assert.Equal(heroes, rounds.Select(r => (long)Hero(((List<Dictionary<string, object>>)r["defence_party"]).Single())));
			Assert.All(rounds, r => Assert.Equal(p.Heroes[0]["user_hero_id"], Hero(((List<Dictionary<string, object>>)r["attack_party"]).Single())));
			TestServers.Server.ArenaOf(p).LeaguePoint = 0;
			client.Dispose();
			Host.Reset();
		}

		// The hero of a ship row of the stand-in's (its one soldier's).
		static object Hero(Dictionary<string, object> ship) => ((Dictionary<string, object>)((Dictionary<string, object>)((List<object>)ship["soldiers"]).Single())["hero"])["user_hero_id"];

		// Attack: the battle select's grand arena button opens the attack deck setting; the auto
		// button fills the three decks, and the start button takes an opponent and goes into the
		// battle, whose start takes one of the player's GA cost.
		[Fact]
		public void GrandArenaAttackStartsItsBattleForOneCost()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-ga-rival").client.Dispose();
			for (int i = 1; i <= 2; i++)
			{
				p.Heroes.Add(new Dictionary<string, object>(p.Heroes[0]) { ["user_hero_id"] = 900000L + p.UserId * 10 + i });
			}
			Host.Reset();	// a restart takes the new heroes in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			var window = PvPBattleSelectWindow.Open(null);
			var button = Field<UIEventListener>(window, "m_button_ga");
			Frames(() => button.onClick != null);
			Tap(button);
			var setting = GrandAreanaSettingWindow.Instance;
			Assert.False(setting.IsDefence);
			Host.Frame();
			Tap(Field<UIEventListener>(setting, "m_button_auto"));
			// The cost half way to its next point (the test's own call): the point under way keeps its time.
			var arena = TestServers.Server.ArenaOf(p);
			long full = arena.GACostMaxTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Servers.StandInServer.GACostRecoverySec * 500L;
			Tap(Field<UIEventListener>(setting, "m_button_start"));
			Frames(() => BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE, 3000);
			Assert.True(BtlMain.GetBtlMain().IsGABattle());
			Assert.Equal(Servers.StandInServer.GACostMax - 2, arena.GACost);
			Assert.Equal(full + Servers.StandInServer.GACostRecoverySec * 1000L, arena.GACostMaxTime);
			Host.Reset();
		}

		// Points: a grand arena match's end (the request the result screen sends), won in two
		// of its rounds, answers the league's rank and point before and after; the battle select shows the rank.
		[Fact]
		public void GrandArenaEndAnswersTheLeagueRankAndPointAfterTheMatch()
		{
			var p = TestBoot.IntoHomePort();
			var rival = OtherPlayer("arena-ga-ahead");
			rival.client.Dispose();
			TestServers.Server.ArenaOf(rival.player).LeaguePoint = 1000000;
			TestServers.Server.ArenaOf(p).LeaguePoint = 999990;
			try
			{
				var end = (GameEndGABattleResponse)Run(GameEndGABattleRequest.Create(1, 1, 0, 1, 0, 0, 90, "", "", "", "", ""));
				Assert.Equal((2, 1, 999990, 999990 + Servers.StandInServer.PvPWinPoint), (end.result.my_rank_before, end.result.my_rank, end.result.my_rank_point_before, end.result.my_rank_point));

				var cell = Field<LeagueTopCell>(PvPBattleSelectWindow.Open(null), "m_cell_ga");
				Frames(() => cell.m_info_parts[0].activeSelf);
				Assert.Equal("1", cell.m_rank.text);
			}
			finally
			{
				TestServers.Server.ArenaOf(rival.player).LeaguePoint = TestServers.Server.ArenaOf(p).LeaguePoint = 0;
				Host.Reset();
			}
		}

		// Logs: a grand arena match's end (the request the result screen sends), won in rounds 1
		// and 3, pays the gold and food it sends and is logged as the player's attack, which the log
		// window's attack tab lists and replays round by round, and as the opponent's defence; the
		// league window's replay log lists it.
		[Fact]
		public void GrandArenaEndIsLoggedAsTheAttackAndTheOpponentsDefence()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-ga-logged").client.Dispose();
			var opponent = TestServers.Server.PlayersByAccount.Values.Where(o => o != p).OrderBy(o => o.UserId).First();
			long gold = p.Gold, food = p.Food;
			Assert.NotNull(Run(GameReadyGABattleRequest.Create(0, 0)));
			TestServers.Server.GALeagueReplayLogs.Clear();
			Assert.NotNull(Run(GameEndGABattleRequest.Create(1, 1, 0, 1, 30, 40, 90, "0_0_0", "10_20_30", "", "", "")));
			TestServers.Server.ArenaOf(p).LeaguePoint = 0;
			Assert.Equal((gold + 30, food + 40), (p.Gold, p.Food));
			Assert.Equal(p.UserId, (int)TestServers.Server.ArenaOf(opponent).GADefenceLogs.Last()["user_id"]);

			var window = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(Field<UIEventListener>(window.GAMenu, "m_log_button"));
			Frames(() => GrandArenaLogWindow.Instance != null);
			Host.Frame();
			Tap(Field<ScrollListWithTabWindow>(GrandArenaLogWindow.Instance, "m_window").m_toggles[1]);
			Frames(() => Live<GrandArenaLogCell>().Length == 1);
			Assert.Equal(opponent.Name ?? opponent.Account, Field<UILabel>(Live<GrandArenaLogCell>()[0], "m_name").text);
			Tap(Field<UIButton>(Live<GrandArenaLogCell>()[0], "m_button_replay"));
			var trophies = Field<Array>(Live<GrandArenaReplayWindow>().Single(), "m_rounds").Cast<object>().Select(r => Field<GameObject[]>(Field<UIGrandArenaTrophy>(r, "m_trophy"), "m_states")).ToArray();
			Assert.Equal(new[] { (true, false), (false, true), (true, false) }, trophies.Select(states => (states[1].activeSelf, states[2].activeSelf)));

			// The grand arena league window's replay log lists the match with its rounds.
			Tap(Field<UIEventListener>(window.GAMenu, "m_ranking_button"));
			Frames(() => Live<LeagueRankingCell>().Length > 0);
			Tap(Field<UIButton>(Live<UILeagueButton>().Single(b => b.name == "m_button_replaylog"), "m_button"));
			Frames(() => Live<LeagueReplayLogCell>().Length == 1);
			var match = Field<SvLeagueReplayLog>(Live<LeagueReplayLogCell>()[0], "m_replay_log");
			Assert.Equal(opponent.Name ?? opponent.Account, match.def_player.name);
			Assert.Equal(new[] { 1, 0, 1 }, match.ga_log.Select(r => r.result));
			Host.Reset();
		}

		// Revenge: a defence log's revenge button opens the attack setting, whose start fights
		// the raider of that log.
		[Fact]
		public void GrandArenaRevengeFromTheLogFightsTheRaider()
		{
			var p = TestBoot.IntoHomePort();
			OtherPlayer("arena-ga-first").client.Dispose();
			var raider = OtherPlayer("arena-ga-raider");
			raider.client.Dispose();
			for (int i = 1; i <= 2; i++)
			{
				p.Heroes.Add(new Dictionary<string, object>(p.Heroes[0]) { ["user_hero_id"] = 900000L + p.UserId * 10 + i });
			}
			TestServers.Server.ArenaOf(p).GADefenceLogs.Add(new Dictionary<string, object> { ["defence_log_id"] = 9L, ["name"] = "raider", ["user_id"] = raider.player.UserId, ["level"] = 3,
				["rank_point"] = 10, ["is_succeed"] = 1, ["gold"] = 5, ["food"] = 6, ["rank_point_changed"] = 1, ["is_new"] = 1, ["battle_date"] = 100L, ["can_replay"] = 0, ["round_log_data"] = new List<object>(), ["revenge_type"] = 0 });
			Host.Reset();	// a restart takes the new heroes in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			var window = PvPBattleSelectWindow.Open(null);
			Host.Frame();
			Tap(Field<UIEventListener>(window.GAMenu, "m_log_button"));
			Frames(() => Live<GrandArenaLogCell>().Length == 1);
			Tap(Field<UIButton>(Live<GrandArenaLogCell>()[0], "m_button_revenge"));
			var setting = GrandAreanaSettingWindow.Instance;
			Assert.True(setting.IsRevenge);
			Host.Frame();
			Tap(Field<UIEventListener>(setting, "m_button_auto"));
			Tap(Field<UIEventListener>(setting, "m_button_start"));
			Frames(() => BtlMain.GetBtlMain() != null && BtlMain.GetBtlMain().m_mode == BATTLE_MODE.BATTLE, 3000);
			Assert.True(BtlMain.GetBtlMain().IsRevengeBattle());
			Assert.Equal(raider.player.UserId, GameWork.s_btl_start_data.pvp_oponent_param.user_id);
			Host.Reset();
		}

		// Another player on the stand-in game server, logged in by its own client (its own session).
		static (Servers.StandInServer.GamePlayer player, System.Net.Http.HttpClient client) OtherPlayer(string account)
		{
			var client = new System.Net.Http.HttpClient { BaseAddress = new Uri(TestServers.Server.BaseUrl + Servers.StandInServer.GamePath) };
			Post(client, "game/LoginGameAccount.do", ("game_account", account));
			return (TestServers.Server.PlayersByAccount[account], client);
		}

		static void Post(System.Net.Http.HttpClient client, string route, params (string key, string value)[] form)
		{
			client.PostAsync(route, new System.Net.Http.FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.key, f.value)))).Result.EnsureSuccessStatusCode();
		}

		// The home port's chat starts with the rooms listed and the player in a channel; the
		// chat button's log window keeps its send button off while only blanks are typed, and a
		// message sent from it comes back in its list, its cell showing it (not on the all tab), and one sent after the
		// all tab and the channel tab again goes to the channel; another player's message is received, and
		// the chat's friend dialog reports it as unfair and, its hide confirmed, is gone; its message to its own guild is not received.
		[Fact]
		public void ChatListsRoomsSendsReceivesAndReportsAMessage()
		{
			// A fresh process: no channel chosen yet (the view controller keeps it for the run).
			typeof(ChatViewController).GetField("s_select_channel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
			TestServers.Server.ChatMessages.Clear();	// no message to all players yet
			var p = TestBoot.IntoHomePort();
			var chat = ChatManager.Instance;
			Frames(() => chat.IsAvaliable && chat.IsCreatedGroupRomm(ChatViewController.SelectChannel));
			Assert.Contains(chat.RoomList, r => r.cat == ChatCategoryName.CHANNEL);
			Assert.Equal(ChatCategoryName.CHANNEL, ChatViewController.SelectCategory);

			// As SimMainUI.OnClickChatButton opens it.
			var log = ChatViewController.Instance.OpenChatLogWindow(ChatCategory.Channel);
			var input = Field<UIInput>(log, "m_input");
			var send = Field<UIButton>(log, "m_send_button");
			input.value = "   ";
			Assert.False(send.isEnabled);
			input.value = "hello";
			Assert.True(send.isEnabled);
			Tap(send);
			Frames(() => Live<ChatLogCell>().Any(c => c.ChatMessage?.msg == "hello" && c.ChatMessage.user_id == p.UserId && c.Label.text.Contains("hello")));
			Assert.Equal("", input.value);
			// The all tab, with no message of its own, shows none of the channel's.
			var tabs = Field<Array>(log, "m_toggles");
			Tap(Field<UIToggle>(tabs.GetValue(1), "m_toggle"));
			Host.Frame();
			Assert.DoesNotContain(Live<ChatLogCell>(), c => c.gameObject.activeInHierarchy);
			Tap(Field<UIToggle>(tabs.GetValue(0), "m_toggle"));

			// A message to another guild (alliance) stays in that guild.
			var (rival, client) = OtherPlayer("arena-chat-rival");
			Post(client, "game/InputUserName.do", ("user_name", "Ola Wren"));
			var guilds = TestServers.Server.Guilds;
			int id = guilds.Keys.DefaultIfEmpty(0).Max() + 1;
			guilds[id] = new Servers.StandInServer.GameGuild { Id = id, Name = "arena-chat-guild" };
			guilds[id].Members.Add(new Servers.StandInServer.GameGuildMember { Player = rival });
			Post(client, "chat/ChatSay.do", ("cat", ChatCategoryName.ALLIANCE), ("msg", "guild words"));
			Post(client, "chat/ChatSay.do", ("cat", ChatCategoryName.ALL), ("msg", "unfair words"));
			Frames(() => chat.MessageList.Any(m => m.user_id == rival.UserId));
			lock (Field<object>(TestServers.Server, "stateLock")) guilds.Remove(id);
			long said = chat.MessageList.Single(m => m.user_id == rival.UserId).uid;
			// The all tab, then the channel tab again: a message sent goes to the channel.
			Tap(Field<UIToggle>(tabs.GetValue(1), "m_toggle"));
			Assert.Equal(ChatCategoryName.ALL, ChatViewController.SelectCategory);
			Assert.Contains(Live<ChatLogCell>(), c => c.ChatMessage?.uid == said && c.Label.text.Contains("Ola Wren"));	// under the name it gave itself
			Tap(Field<UIToggle>(tabs.GetValue(0), "m_toggle"));
			input.value = "back";
			Tap(send);
			Frames(() => TestServers.Server.ChatMessages.Any(m => m.Msg == "back" && m.Cat == ChatCategoryName.CHANNEL && m.Chan == ChatViewController.SelectChannel));

			ChatViewController.Instance.OpenFriendDialog(rival.UserId);
			Frames(() => Live<ChatFriendWindow>().Length == 1);
			Assert.Equal("Ola Wren", Field<UILabel>(Live<ChatFriendWindow>()[0], "m_name_label").text);
			Tap(Field<UIButton>(Live<ChatFriendWindow>()[0], "m_report_button"));
			Frames(() => TestServers.Server.ChatReports.Contains(said));
			// Its hide button, confirmed, closes the dialog, which is then gone from the scene.
			Tap(Field<UIButton>(Live<ChatFriendWindow>()[0], "m_hide_button"));
			Host.Frame();
			Tap(Live<DialogBase>().Single().m_confirm.m_btn_accept);
			Frames(() => Live<ChatFriendWindow>().Length == 0);
			client.Dispose();
			Host.Reset();
		}

		// A rare hero's message that the game posts for the player (as a draw posts it) is listed
		// in the chat log with the player's and the hero's names as its buttons; the hero's opens its window.
		[Fact]
		public void ARareHerosTimelineMessageIsListedWithItsButtons()
		{
			typeof(ChatViewController).GetField("s_select_channel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
			var p = TestBoot.IntoHomePort();
			var chat = ChatManager.Instance;
			Frames(() => chat.IsAvaliable && chat.IsCreatedGroupRomm(ChatViewController.SelectChannel));
			ChatUtil.SubmitTimeLine_HeroRare(new SvUserHeroData { hero_id = 1, rarity = ChatDef.TIMELINE_COND_HERO_RARITY, level = 5 });
			Frames(() => chat.MessageList.Any(m => m.user_id == p.UserId && ChatMessageProcessor.ContainsChatTag(m.msg)));
			ChatViewController.Instance.OpenChatLogWindow(ChatCategory.Channel);
			var cell = Live<ChatLogCell>().Single(c => c.gameObject.activeInHierarchy && c.ChatMessage.user_id == p.UserId);
			Assert.Equal(new[] { UserDataManager.Param.name, HeroUtil.GetName(1) }, Field<UICustomLabel[]>(cell, "m_btn_labels").Select(l => l.text.Trim()));
			// The hero's opens the hero's window.
			Field<UICustomLabel[]>(cell, "m_btn_labels")[1].GetComponent<UIEventListener>().onClick(null);
			Assert.Equal(HeroUtil.GetName(1), Field<UILabel>(Live<ChatHeroWindow>().Single(), "m_name").text);
			Host.Reset();
		}

		// Rooms: the chat's channel, and then one picked from the chat log's channel list, is
		// entered with the messages said in it before, and none of another channel.
		[Fact]
		public void AChannelEnteredShowsItsOwnMessages()
		{
			typeof(ChatViewController).GetField("s_select_channel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
			TestServers.Server.ChatMessages.Clear();
			var (rival, client) = OtherPlayer("arena-chat-rooms");
			for (int chan = 0; chan < 20; chan++)
			{
				// made, or joined where an earlier test's player made it
				Post(client, "chat/ChatGroupRoomCreate.do", ("chan", chan.ToString()), ("title", ""));
				Post(client, "chat/ChatGroupRoomJoin.do", ("chan", chan.ToString()));
				Post(client, "chat/ChatSay.do", ("cat", ChatCategoryName.CHANNEL), ("chan", chan.ToString()), ("msg", "room " + chan));
			}
			TestBoot.IntoHomePort();
			var chat = ChatManager.Instance;
			int left = ChatViewController.SelectChannel, entered = (left + 1) % 20;
			Frames(() => chat.IsAvaliable && chat.GetMessageList(ChatCategoryName.CHANNEL).Select(m => m.msg).SequenceEqual(new[] { "room " + left }));
			ChatViewController.Instance.OpenChatLogWindow(ChatCategory.Channel);
			Host.Frame();
			Live<ChatChannelToggle>().Single(t => Field<int>(t, "m_chan") == entered).OnClicked();
			Frames(() => chat.GetMessageList(ChatCategoryName.CHANNEL).Select(m => m.msg).SequenceEqual(new[] { "room " + entered }));
			client.Dispose();
			Host.Reset();
		}

		// The guild room: a guild member's message on the chat log's guild tab gains the member
		// and the guild guild points.
		[Fact]
		public void AGuildMessageGainsGuildPoints()
		{
			var p = TestBoot.IntoHomePort();
			var guilds = TestServers.Server.Guilds;
			int id = guilds.Keys.DefaultIfEmpty(0).Max() + 1;
			var self = new Servers.StandInServer.GameGuildMember { Player = p, Roll = Servers.StandInServer.GuildLeader };
			guilds[id] = new Servers.StandInServer.GameGuild { Id = id, Name = "arena-chat-own" };
			guilds[id].Members.Add(self);
			Host.Reset();	// a restart takes the guild in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			Frames(() => ChatManager.Instance.IsAvaliable);
			var log = ChatViewController.Instance.OpenChatLogWindow(ChatCategory.Alliance);
			Field<UIInput>(log, "m_input").value = "for the guild";
			Tap(Field<UIButton>(log, "m_send_button"));
			Frames(() => self.GuildPoint == Servers.StandInServer.GuildChatPoint && guilds[id].GuildPoint == Servers.StandInServer.GuildChatPoint);
			lock (Field<object>(TestServers.Server, "stateLock")) guilds.Remove(id);
			Host.Reset();
		}

		// The home port's chat line shows another player's message as it comes in.
		[Fact]
		public void TheHomePortsChatLineShowsAnotherPlayersMessage()
		{
			typeof(ChatViewController).GetField("s_select_channel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
			TestBoot.IntoHomePort();
			var chat = ChatManager.Instance;
			Frames(() => chat.IsAvaliable && chat.IsCreatedGroupRomm(ChatViewController.SelectChannel));
			var line = Field<UICustomLabel>(SimMain.GetSimMain().GetSimUI.m_sim_main_ui.ChatOneLineMessage, "m_chat_label");

			var (rival, client) = OtherPlayer("arena-chat-line");
			Post(client, "chat/ChatSay.do", ("cat", ChatCategoryName.ALL), ("msg", "ahoy all"));
			Frames(() => line.text != null && line.text.Contains("ahoy all"));
			client.Dispose();
			Host.Reset();
		}

		// The friend menu's window lists the received requests on its approval tab, denies one
		// and accepts another from their cells (refused while the friends are full); the search tab
		// finds a player by the friend code typed in and requests them from the result cell; the new
		// friend shows on the friend list and is released from there (found again, no new friend; so is the denied one, to be requested); a code no player has hides
		// the result, and the player found is visited from the result cell. Each cell shows the player's own
		// name (the name it gave itself, else its account) and its leader.
		[Fact]
		public void FriendWindowAcceptsARequestAndRequestsAndVisitsAPlayerFound()
		{
			var p = TestBoot.IntoHomePort();
			var (asking, askingClient) = OtherPlayer("arena-friend-asking");
			var (found, foundClient) = OtherPlayer("arena-friend-found");
			var (denied, deniedClient) = OtherPlayer("arena-friend-denied");
			// two of them have named themselves, which the cells show in place of the account
			Post(askingClient, "game/InputUserName.do", ("user_name", "Asker"));
			Post(foundClient, "game/InputUserName.do", ("user_name", "Finder"));
			found.Heroes[0]["level"] = 7;	// the test's own call: the leader of the player found, raised
			Post(askingClient, "game/RequestFriend.do", ("user_id", p.UserId.ToString()), ("type", "1"));
			Post(deniedClient, "game/RequestFriend.do", ("user_id", p.UserId.ToString()), ("type", "1"));
			Host.Reset();	// a restart takes the request in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());

			FriendWindow.CreateAndOpen();
			var tabs = Live<FriendWindow>().Single().GetComponent<ScrollListWithTabWindow>();
			// A tap while the window still waits for a reply is dropped.
			var connector = Field<ConnectBase>(Live<FriendWindow>().Single(), "m_Connector");
			for (int i = 0; i < 10; i++)
			{
				Host.Frame();	// the window opens
			}
			Tap(tabs.m_toggles[FriendWindow.TabType.FriendApproval]);
			Frames(() => Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == "Asker")
				&& Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == "arena-friend-denied") && !connector.IsConnecting);
			Tap(Field<UIButton[]>(Live<FriendCell>().Single(c => Field<UILabel>(c, "m_name_label").text == "arena-friend-denied"), "m_sub_buttons")[FriendWindow.TabType.FriendApproval]);
			Frames(() => !TestServers.Server.ArenaOf(denied).Friends.ContainsKey(p.UserId) && !connector.IsConnecting);
			// The list tab shows none of the approval tab's requests.
			Tap(tabs.m_toggles[FriendWindow.TabType.FriendList]);
			Host.Frame();
			Assert.DoesNotContain(Live<FriendCell>(), c => c.gameObject.activeInHierarchy);
			Assert.False(Field<GameObject>(Live<FriendWindow>().Single(), "m_approval_remove_info").activeInHierarchy);
			Tap(tabs.m_toggles[FriendWindow.TabType.FriendApproval]);
			Frames(() => Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == "Asker" && c.gameObject.activeInHierarchy));
			var cell = Live<FriendCell>().Single(c => Field<UILabel>(c, "m_name_label").text == "Asker");
			// With the friends full (friend_num_max), the accept is refused and the request stays.
			var friends = TestServers.Server.ArenaOf(p).Friends;
			for (int i = 1; i <= Servers.StandInServer.FriendMax; i++) friends[-i] = Friend;
			Tap(Field<UIButton[]>(cell, "m_main_buttons")[FriendWindow.TabType.FriendApproval]);
			Frames(() => !connector.IsConnecting);
			Assert.Equal(Received, TestServers.Server.ArenaOf(p).Friends[asking.UserId]);
			for (int i = 1; i <= Servers.StandInServer.FriendMax; i++) friends.Remove(-i);
			Tap(Field<UIButton[]>(cell, "m_main_buttons")[FriendWindow.TabType.FriendApproval]);
			Frames(() => TestServers.Server.ArenaOf(asking).Friends.GetValueOrDefault(p.UserId) == Friend && !connector.IsConnecting);

			Tap(tabs.m_toggles[FriendWindow.TabType.FriendSearch]);
			var search = Live<FriendSearch>().Single();
			Field<UIInput>(search, "m_input").value = (100000 + found.UserId).ToString();
			Tap(Field<UIButton>(search, "m_search_button"));
			Frames(() => Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == "Finder" && c.gameObject.activeInHierarchy));
			var result = Live<FriendCell>().Single(c => Field<UILabel>(c, "m_name_label").text == "Finder");
			// ... with its leader
			Assert.Equal((1, 7), (result.GetComponentInChildren<HeroIcon>().UserData.hero_id, result.GetComponentInChildren<HeroIcon>().UserData.level));
			Tap(Field<UIButton[]>(result, "m_main_buttons")[FriendWindow.TabType.FriendSearch]);
			Frames(() => TestServers.Server.ArenaOf(found).Friends.GetValueOrDefault(p.UserId) == Received && !connector.IsConnecting);

			Tap(tabs.m_toggles[FriendWindow.TabType.FriendList]);
			Frames(() => Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == "Asker" && c.gameObject.activeInHierarchy));
			Assert.False(result.gameObject.activeInHierarchy);	// the search result is the search tab's
			var friend = Live<FriendCell>().Single(c => Field<UILabel>(c, "m_name_label").text == "Asker" && c.gameObject.activeInHierarchy);
			Frames(() => !connector.IsConnecting);
			Tap(Field<UIButton[]>(friend, "m_main_buttons")[FriendWindow.TabType.FriendList]);
			Frames(() => !TestServers.Server.ArenaOf(asking).Friends.ContainsKey(p.UserId) && !connector.IsConnecting);

			// A code no player has hides the last player found; the player searched for again is found.
			Tap(tabs.m_toggles[FriendWindow.TabType.FriendSearch]);
			Field<UIInput>(search, "m_input").value = "99999999";
			Tap(Field<UIButton>(search, "m_search_button"));
			Frames(() => !result.gameObject.activeInHierarchy);
			// The friend released, found, is no new friend.
			Field<UIInput>(search, "m_input").value = (100000 + asking.UserId).ToString();
			Tap(Field<UIButton>(search, "m_search_button"));
			Frames(() => result.gameObject.activeInHierarchy && Field<UILabel>(result, "m_name_label").text == "Asker");
			Assert.False(Field<GameObject>(result, "m_new_mark").activeSelf);
			// The player whose request was denied, found, may be requested.
			Field<UIInput>(search, "m_input").value = (100000 + denied.UserId).ToString();
			Tap(Field<UIButton>(search, "m_search_button"));
			Frames(() => Field<UILabel>(result, "m_name_label").text == "arena-friend-denied");
			Assert.True(Field<UIButton[]>(result, "m_main_buttons")[FriendWindow.TabType.FriendSearch].isEnabled);
			Field<UIInput>(search, "m_input").value = (100000 + found.UserId).ToString();
			Tap(Field<UIButton>(search, "m_search_button"));
			Frames(() => Field<UILabel>(result, "m_name_label").text == "Finder");

			// The visit goes to the friend's home port (the sim_friend scene) with the friend's data.
			Tap(Field<UIButton>(result, "m_visit_button"));
			Frames(() => SceneManager.CurrentScene?.name == "sim_friend" && FriendSimMain.GetFriendSimMain != null && SceneManager.IsDone);
			Assert.Equal("Finder", UserDataManager.Param.name);
			deniedClient.Dispose();
			askingClient.Dispose();
			foundClient.Dispose();
			Host.Reset();
		}

		// The visit: a friend visited from the friend window's list shows the friend's port, the
		// friend's landmarks (one under construction, with its effect) and placed ship; its top bar's
		// close button goes back to the player's home port with the player's own data; so for a second friend.
		[Fact]
		public void AFriendsPortShowsTheFriendsLandmarksAndGoesBackToThePlayersOwn()
		{
			var p = TestBoot.IntoHomePort();
			string name = UserDataManager.Param.name;
			string[] accounts = { "arena-visited-1", "arena-visited-2" };
			for (int i = 0; i < accounts.Length; i++)
			{
				var (friend, client) = OtherPlayer(accounts[i]);
				client.Dispose();
				TestServers.Server.ArenaOf(p).Friends[friend.UserId] = Friend;
				TestServers.Server.ArenaOf(friend).Friends[p.UserId] = Friend;
				friend.Home.Landmarks.RemoveAt(2 + i);	// each without another of the player's landmarks
				(friend.Home.Landmarks[1].IsBuilding, friend.Home.Landmarks[1].End) = (true, DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds());
				friend.Ships[0]["placement_id"] = 1;
			}
			Host.Reset();	// a restart takes the friends in with the player's data
			TestBoot.RunUntil(seen => seen.Contains("sim") && SimMain.GetSimMain() != null && SceneManager.IsDone && SimMain.GetSimMain().IsSceneLoadCompleted());
			foreach (string account in accounts)
			{
				var friend = TestServers.Server.PlayersByAccount[account];
				FriendWindow.CreateAndOpen();
				Frames(() => Live<FriendCell>().Any(c => Field<UILabel>(c, "m_name_label").text == account && c.gameObject.activeInHierarchy));
				Tap(Field<UIButton>(Live<FriendCell>().Single(c => Field<UILabel>(c, "m_name_label").text == account), "m_visit_button"));
				Frames(() => SceneManager.CurrentScene?.name == "sim_friend" && SceneManager.IsDone && FriendSimMain.GetFriendSimMain?.IsSceneLoadCompleted() == true);
				Assert.Equal(account, UserDataManager.Param.name);
				Assert.Equal(friend.Home.Landmarks.Select(l => l.Id), SimBuildingManager.m_sim_building.Select(b => b.m_landmark_user_id));
				Assert.Equal(friend.Home.Landmarks[1].Id, SimBuildingManager.m_sim_building.Single(b => Field<int>(b, "m_building_effect_index") != -1).m_landmark_user_id);
				Assert.Equal((long)friend.Ships[0]["key"], FleetSetManager.SimShipList.Single().m_user_ship_id);

				Tap(Live<FullWindow>().Single().m_close_button);
				Frames(() => SceneManager.CurrentScene?.name == "sim" && SceneManager.IsDone && SimMain.GetSimMain()?.IsSceneLoadCompleted() == true);
				Assert.Equal(name, UserDataManager.Param.name);
				Assert.Equal(p.Gold, UserDataManager.Param.gold);
				Assert.Equal(p.Home.Landmarks.Count, SimBuildingManager.m_sim_building.Count);
			}
			Host.Reset();
		}

		// The item category of a reward cell's icon.
		static int RewardIcon(Component cell)
		{
			var type = cell is DailyEventCell ? typeof(DailyEventCell) : cell.GetType();
			var icon = type.GetField("m_item_icon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cell);
			return (int)typeof(ItemIcon).GetField("m_item_category", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(icon);
		}

		static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
		}

		static SSvChatMessage Msg(long uid, string cat)
		{
			return new SSvChatMessage { uid = uid, cat = cat, msg = "m" + uid };
		}

		// Chat: messages are kept by category; channels of a group share one store of its size (the
		// oldest go first), a message no newer than the newest kept is dropped, and the newest ones
		// are shown first, as many as the chat shows.
		[Fact]
		public void ChatMessagesAreKeptByCategoryNewestFirst()
		{
			var basedata = (BaseData)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(BaseData));
			basedata.chatList = new[] { new SvChatData { channel_range = 20, max_message = 3, max_save_num = "group[wg_all]:4,alliance:2" } };
			typeof(BaseDataManager).GetField("m_basedata", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, basedata);
			var list = new ChatMessageList();
			list.Init();

			Assert.True(list.Add(new List<SSvChatMessage> { Msg(1, ChatCategoryName.CHANNEL), Msg(2, ChatCategoryName.ALL), Msg(3, ChatCategoryName.CHANNEL) }));
			Assert.False(list.Add(Msg(2, ChatCategoryName.CHANNEL)));
			Assert.True(list.Add(Msg(4, ChatCategoryName.ALL)));
			Assert.True(list.Add(Msg(5, ChatCategoryName.ALL)));
			Assert.Equal(new long[] { 5, 4, 2 }, list.GetMessages(ChatCategoryName.ALL).Select(m => m.uid));
			Assert.Equal(new long[] { 3 }, list.GetMessages(ChatCategoryName.CHANNEL).Select(m => m.uid));
			Assert.Equal(5, list.PrevMessage(ChatCategoryName.CHANNEL).uid);

			foreach (long uid in new long[] { 1, 2, 3 }) list.Add(Msg(uid, ChatCategoryName.ALLIANCE));
			Assert.Equal(new long[] { 3, 2 }, list.GetMessages(ChatCategoryName.ALLIANCE).Select(m => m.uid));
			Assert.Equal(new long[] { 5, 4, 3 }, list.GetMessages(ChatCategoryName.CHANNEL, ChatCategoryName.ALL, ChatCategoryName.ALLIANCE).Select(m => m.uid));

			list.Clear(ChatCategoryName.CHANNEL);
			Assert.Empty(list.GetMessages(ChatCategoryName.CHANNEL));
			Assert.Equal(3, list.GetMessages(ChatCategoryName.ALL).Count);
			Assert.True(list.Add(Msg(1, ChatCategoryName.CHANNEL)));
			typeof(BaseDataManager).GetField("m_basedata", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		// Friends: the code typed in the search tab is sent; anything but a positive number is not.
		[Fact]
		public void FriendSearchSendsOnlyAFriendCode()
		{
			Host.Reset();
			var go = new GameObject("friend_search");
			var search = go.AddComponent<FriendSearch>();
			var input = new GameObject("input").AddComponent<UIInput>();
			SetField(search, "m_input", input);
			var sent = new List<int>();
			search.eventSearch += code => sent.Add(code);
			foreach (string typed in new[] { " 100123 ", "abc", "", "-5", "0" })
			{
				input.value = typed;
				search.Search();
			}
			Assert.Equal(new[] { 100123 }, sent);
		}

		// Grand arena: a deck is set on the fleet for the setting screen and the fleet put back after.
		[Fact]
		public void DeckIsSetOnTheFleetAndTheFleetPutBack()
		{
			UserDataManager.SetUserData(new UserData
			{
				ships = new[] { new SvShipAllData { key = 1, sortie_index = 1 }, new SvShipAllData { key = 2, sortie_index = 0 } },
				soldiers = new[] { new SvSoldierTeamObj { hero = new SvUserHeroData { user_hero_id = 10, user_ship_id = 1 } }, new SvSoldierTeamObj { hero = new SvUserHeroData { user_hero_id = 20, user_ship_id = 0 } } },
			}, true);
			var backup = UserDataManager.BackupUserShip().ToArray();

			UserDataManager.SetUserShipFromSortieShipData(new[] { new SvSortieShipData { ship_id = 2, sortie_index = 1, hero_id = 20 }, new SvSortieShipData { ship_id = 99, sortie_index = 2 } });
			Assert.Equal(-1, UserDataManager.Ships[1].sortie_index);
			Assert.Equal(1, UserDataManager.Ships[2].sortie_index);
			Assert.Equal(2, UserDataManager.Heroes[20].user_ship_id);

			UserDataManager.SetUserShipFromSortieShipData(backup);
			Assert.Equal(1, UserDataManager.Ships[1].sortie_index);
			Assert.Equal(0, UserDataManager.Ships[2].sortie_index);
			Assert.Equal(1, UserDataManager.Heroes[10].user_ship_id);

			UserDataManager.SetUserShipFromSortieShipData(null);
			Assert.All(UserDataManager.Ships.Values, ship => Assert.Equal(-1, ship.sortie_index));
		}

		// Logs and rankings: an opened row shows its details and moves the rows under it down.
		[Fact]
		public void OpenedRowMovesTheNextRowDown()
		{
			Host.Reset();
			var row = new GameObject("row");
			row.SetActive(false);
			var cell = row.AddComponent<OpenAjustCell>();
			var details = new GameObject("details");
			var next = new GameObject("next").transform;
			var closedPlace = new GameObject("closed").transform;
			var openPlace = new GameObject("open").transform;
			closedPlace.position = new Vector3(0, -100, 0);
			openPlace.position = new Vector3(0, -300, 0);
			cell.m_next_anchor = next;
			SetField(cell, "m_open_object", details);
			SetField(cell, "m_close_anchor", closedPlace);
			SetField(cell, "m_open_anchor", openPlace);
			row.SetActive(true);
			var below = new GameObject("below").AddComponent<OpenAjustCell>();

			Assert.False(details.activeSelf);
			below.SetAnchor(cell.m_next_anchor);
			Assert.Equal(-100f, below.transform.position.y);
			cell.OnClick();
			Assert.True(cell.IsOpen);
			Assert.True(details.activeSelf);
			below.SetAnchor(cell.m_next_anchor);
			Assert.Equal(-300f, below.transform.position.y);
			cell.OnClick();
			Assert.False(details.activeSelf);
		}

		// League: the battle button is locked while the league's results are aggregated, or when the
		// server has the function off.
		[Fact]
		public void LeagueButtonLockFollowsAggregationAndServer()
		{
			Host.Reset();
			var go = new GameObject("lock");
			var lockOver = go.AddComponent<UIButtonLock_League>();
			var button = new GameObject("button").AddComponent<UIButton>();
			var aggregate = new GameObject("aggregate");
			var server = new GameObject("server");
			SetField(lockOver, "m_button", button);
			SetField(lockOver, "m_aggregate_lock", aggregate);
			SetField(lockOver, "m_server_lock", server);

			lockOver.LockAggregate(true);
			Assert.True(button.isEnabled);
			Assert.False(aggregate.activeSelf);
			lockOver.LockAggregate(false);
			Assert.False(button.isEnabled);
			Assert.True(aggregate.activeSelf);
			lockOver.LockServer();
			Assert.False(button.isEnabled);
			Assert.True(server.activeSelf);
			Assert.False(aggregate.activeSelf);
		}

		static SvRankingPlayer[] Players(int count)
		{
			return Enumerable.Range(1, count).Select(id => new SvRankingPlayer { user_id = id }).ToArray();
		}

		// Ranking: line-ups are asked for one run of the ranking at a time, and not again once cached.
		[Fact]
		public void RankingLineUpsAreAskedForByRunAndNotAgainOnceCached()
		{
			var cache = new RankingWindow.PvPPartyCache(2, 10);
			cache.CreateBlock(0, Players(25));
			Assert.Equal(Enumerable.Range(11, 10), cache.GetUserID(0, 13));
			Assert.Equal(new[] { 21, 22, 23, 24, 25 }, cache.GetUserID(0, 24));

			var first = new SvPvPParty { user_id = 12 };
			cache.AddCache(new[] { first, new SvPvPParty { user_id = 12 }, new SvPvPParty { user_id = 15 } });
			Assert.Equal(new[] { 11, 13, 14, 16, 17, 18, 19, 20 }, cache.GetUserID(0, 10));
			Assert.Same(first, cache.GetPvPParty(12));

			cache.ClearCache();
			Assert.Equal(10, cache.GetUserID(0, 10).Length);
		}

		[Fact]
		public void RankingRunOfAnExactMultipleIsFull()
		{
			var cache = new RankingWindow.PvPPartyCache(1, 10);
			cache.CreateBlock(0, Players(20));
			Assert.Equal(Enumerable.Range(11, 10), cache.GetUserID(0, 19));
		}

		// Chat: the friend profiles seen from the chat are kept up to the limit; the oldest entry goes first.
		[Fact]
		public void ChatProfileCacheDropsTheOldestEntryWhenFull()
		{
			var cache = new ChatUserCasheHolder(2);
			cache.Add(1, new SvFriendProfileData { user_id = 1 });
			cache.Add(2, new SvFriendProfileData { user_id = 2 });
			Assert.Equal(1, cache.GetSvFriendProfileData(1).user_id);
			cache.Add(3, new SvFriendProfileData { user_id = 3 });
			Assert.False(cache.Has(1));
			Assert.True(cache.Has(2));
			Assert.True(cache.Has(3));

			cache.ClearAll();
			Assert.False(cache.Has(3));
		}

		// Grand arena: the trophy starts as decoration only, then shows the round's win or loss.
		[Fact]
		public void GrandArenaTrophyShowsDecorationThenTheRoundResult()
		{
			Host.Reset();
			var go = new GameObject("trophy");
			go.SetActive(false);
			var trophy = go.AddComponent<UIGrandArenaTrophy>();
			var states = new[] { new GameObject("none"), new GameObject("win"), new GameObject("lose") };
			typeof(UIGrandArenaTrophy).GetField("m_states", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(trophy, states);
			go.SetActive(true);
			Assert.Equal(new[] { true, false, false }, states.Select(s => s.activeSelf));

			trophy.Set(1);
			Assert.True(states[1].activeSelf);
			Assert.False(states[2].activeSelf);

			trophy.Set(0, false, 0.5f);
			Assert.False(states[2].activeSelf);
			for (int i = 0; i < 4; i++)
			{
				Host.Frame(0.25f);
			}
			Assert.True(states[2].activeSelf);
		}
	}
}
