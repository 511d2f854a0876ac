// Stand-in for the game server's routes of the debug menus, the options' invite page and
// the launch links' reward: answered from the in-memory player state.
using System.Collections.Generic;

namespace Servers;

public sealed partial class StandInServer
{
	partial void AddMiscRoutes()
	{
		// Debug: a friend request from a new stand-in player ("received").
		Game("dbg/DbgFriend.do", true, (form, p) =>
		{
			if (form.GetValueOrDefault("type") != "received") return Fail(IllegalArgument, "unknown friend type");
			SetFriend(NewPlayer("D" + nextUserId, ""), p, FriendRequested, FriendReceived);
			return Ok();
		});
		// Debug: a ship of ship_id added to the player's ships.
		Game("dbg/DbgUserShip.do", true, (form, p) =>
		{
			if (Int(form, "ship_id") <= 0) return Fail(IllegalArgument, "no ship id");
			p.Ships.Add(new Dictionary<string, object> { ["key"] = nextUniqueId++, ["ship_id"] = Int(form, "ship_id"), ["level"] = 1, ["sortie_index"] = 0, ["pos_x"] = 0.0, ["pos_y"] = 0.0, ["soldiers"] = new List<object>(), ["objdata"] = new List<object>() });
			return Ok();
		});
		// Debug: the reply carries the res code asked for.
		Game("game/GetResCode.do", true, (form, p) =>
		{
			int code = Int(form, "res_code");
			return code == 0 ? Ok() : Fail(code, "res code asked for");
		});
		// The player's invite page for the invite campaign url_key.
		Game("atom/AtomInvite.do", true, (form, p) =>
		{
			if (string.IsNullOrEmpty(form.GetValueOrDefault("url_key"))) return Fail(IllegalArgument, "url_key is empty");
			return Ok(new() { ["invite_url"] = BaseUrl + "/invite/" + form["url_key"] + "?user=" + p.UserId });
		});
		// The reward of the launch link url_scheme: a present, once a link for each player.
		Game("atom/AtomReward.do", true, (form, p) =>
		{
			if (!p.ClaimedLinks.Add(form.GetValueOrDefault("url_scheme") ?? "")) return Fail(AtomRewardDouble, "the link's reward was given already");
			p.Presents.Add(NewPresent("launch link reward", 1, 1, 1));
			return Ok();
		});
	}

	/// <summary>The res code of a launch link's reward asked for again (the client's ResCode.ATOM_REWARD_CAMP_DOUBLE).</summary>
	public const int AtomRewardDouble = 107030;

	public sealed partial class GamePlayer
	{
		/// <summary>The launch links whose reward the player has had.</summary>
		public readonly HashSet<string> ClaimedLinks = new HashSet<string>();
	}
}
