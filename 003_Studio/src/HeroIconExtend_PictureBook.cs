using UnityEngine;

/// <summary>
/// Hero icon of the picture book: a tap (or a long press) opens the info window of the hero
/// kind (by hero id, at level 1), awoken as the icon shows it.
/// </summary>
[RequireComponent(typeof(HeroIcon))]
public class HeroIconExtend_PictureBook : IconExtend
{
	/// <summary>
	/// Read once in Start.
	/// </summary>
	public bool openByLongPush = true;

	private HeroIcon target;
	private HeroInfoWindow m_window;

	private void Start()
	{
		target = GetComponent<HeroIcon>();
		if (openByLongPush) {
			target.eventLongPush = _ => OpenPictureBook();
		} else {
			target.eventClicked = _ => OpenPictureBook();
		}
	}

	private void OpenPictureBook()
	{
		if (target.SvData == null) {
			return;
		}
		// The one hero info window is shared (a second one destroys itself as it wakes).
		if (m_window == null) {
			m_window = HeroInfoWindow.Instance;
		}
		if (m_window == null) {
			m_window = HeroInfoWindow.Create();
		}
		m_window.OpenWindow(target.SvData.id, target.Awoken, 0);
	}
}
