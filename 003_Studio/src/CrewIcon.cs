using UnityEngine;

/// <summary>
/// Icon of one of the player's crew: level, rarity and name, with the selection marker (a check
/// for single choice, the pick order for multiple choice) and a frame for the chosen crew.
/// </summary>
public class CrewIcon : IconBase
{
	public enum Marker
	{
		Single,
		Multi
	};

	[SerializeField] private UILabel	m_level			= null;
	[SerializeField] private UILabel	m_rarity		= null;
	[SerializeField] private UILabel	m_name			= null;
	[SerializeField] private UISprite	m_selected_multi	= null;
	[SerializeField] private UISprite	m_selected_single	= null;
	[SerializeField] private UILabel	m_selected_lbl	= null;
	[SerializeField] private GameObject	m_select_frame	= null;
	[SerializeField] private Marker		m_marker		= 0;

	private SvUserCrewData	m_user_crew_data	= null;
	private int				m_selected_num		= 0;
	private GameObject[]	m_selected_markers	= new GameObject[2];

	public static new CrewIcon Create()
	{
		return (CrewIcon)IconBase.Create(IconType.Crew);
	}

	public override IconType IconType {
		get { return IconType.Crew; }
	}

	public SvUserCrewData UserData {
		get { return m_user_crew_data; }
	}

	/// <summary>
	/// Set SelectMode before SelectedNum: only the marker of the current mode is shown.
	/// </summary>
	public Marker SelectMode
	{
		get { return m_marker; }
		set
		{
			if (m_marker != value && m_selected_markers[(int)m_marker].activeInHierarchy) {
				m_selected_markers[(int)m_marker].SetActive(false);
				m_selected_markers[(int)value].SetActive(true);
			}
			m_marker = value;
		}
	}

	/// <summary>
	/// Zero or less hides the marker; a positive value shows it with the pick order.
	/// </summary>
	public int SelectedNum
	{
		get { return m_selected_num; }
		set
		{
			if (value <= 0) {
				m_selected_markers[(int)m_marker].SetActive(false);
			} else {
				m_selected_markers[(int)m_marker].SetActive(true);
				m_selected_lbl.text = value.ToString();
			}
			m_selected_num = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		m_selected_multi.gameObject.SetActive(false);
		m_selected_single.gameObject.SetActive(false);
		m_selected_markers[(int)Marker.Single] = m_selected_single.gameObject;
		m_selected_markers[(int)Marker.Multi]  = m_selected_multi.gameObject;
		SetSelectFrame(false);
	}

	public void SetSelectFrame(bool selected)
	{
		if (m_select_frame != null) {
			m_select_frame.SetActive(selected);
		}
	}

	/// <summary>
	/// A null crew shows an empty slot.
	/// </summary>
	public void SetCrew(SvUserCrewData user_crew_data, bool is_button)
	{
		SetButtonStyle(is_button);

		m_user_crew_data = user_crew_data;
		Data = user_crew_data;
		m_level.text = (user_crew_data == null) ? string.Empty : string.Format(Localization.Get("COMMON_ICON_LEVEL"), user_crew_data.level);
		m_rarity.text = (user_crew_data == null) ? string.Empty : "★" + user_crew_data.rarity;
		if (m_name != null) {
			m_name.text = (user_crew_data == null) ? string.Empty : user_crew_data.name;
		}
	}
}
