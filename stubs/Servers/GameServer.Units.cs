// Stand-in for the game server (part 06): the item use and the player's name input routes, answered
// from the in-memory player state.
namespace Servers;

public sealed partial class StandInServer
{
	// The item categories whose id is the amount of the resource that one gives (ItemDef ids).
	const int GoldResourceTicket = 1000;
	const int FoodResourceTicket = 2000;

	/// <summary>The most bytes (UTF-8) a player's name takes, as the name input window trims it.</summary>
	public const int UserNameMaxBytes = 10;

	void AddUnitRoutes()
	{
		// Uses num of the player's items of that kind and id; a resource ticket adds its id's worth
		// of gold or food a ticket.
		Game("game/UseItem.do", true, (form, p) =>
		{
			int kind = Int(form, "item_kind"), id = Int(form, "item_id"), num = Int(form, "num");
			if (num <= 0) return Fail(IllegalArgument, "num");
			if (p.ItemNum(kind, id) < num) return Fail(LessItem, "less item");
			p.AddItem(kind, id, -num);
			if (kind == GoldResourceTicket) p.Gold += (long)id * num;
			if (kind == FoodResourceTicket) p.Food += (long)id * num;
			return Ok();
		});
		// Registers the player's name; an empty or over-long name is refused.
		Game("game/InputUserName.do", true, (form, p) =>
		{
			string name = form.GetValueOrDefault("user_name", "").Trim();
			if (name.Length == 0 || System.Text.Encoding.UTF8.GetByteCount(name) > UserNameMaxBytes) return Fail(IllegalArgument, "user_name");
			p.Name = name;
			return Ok();
		});
	}
}
