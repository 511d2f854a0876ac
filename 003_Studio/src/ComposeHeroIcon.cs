/// <summary>
/// A hero entry of a compose list (training base, materials, job change): the player's hero and
/// the HeroIcon that shows it while it is in view.
/// </summary>
public class ComposeHeroIcon : ComposeIconBase
{
	private HeroIcon.Marker m_select_mode = HeroIcon.Marker.Single;

	public SvUserHeroData UserData { get; set; }

	public HeroIcon.Marker SelectMode
	{
		get { return m_select_mode; }
		set
		{
			m_select_mode = value;
			ApplySelection();
		}
	}

	protected override void ApplySelection()
	{
		HeroIcon hero_icon = icon as HeroIcon;
		if (hero_icon != null) {
			hero_icon.SelectMode = m_select_mode;
			hero_icon.SelectedNum = SelectedNum;
		}
	}
}
