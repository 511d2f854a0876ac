/// <summary>
/// The list of the player's heroes that the hero list landmark opens.
/// </summary>
public partial class SimUI
{
	public HeroListWindowNew m_hero_list_new;
}
