using System;
using UnityEngine;

/// <summary>
/// The crew setting window of one hero (opened from the hero's crew slots): the hero part shows
/// the crew on board, the crew part the player's crew list, and the dialog asks before a change is
/// sent. Each change the server accepts is taken into UserDataManager and the parts are shown
/// again; on close the caller gets the hero's user id.
/// </summary>
public class CrewSettingWindow : FullWindowBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Sim/crew_setting_window.prefab";

	[SerializeField] private CrewSettingHeroPart m_hero_part;
	[SerializeField] private CrewSettingCrewPart m_crew_part;

	private CrewSettingDialog m_dialog;
	private long m_user_hero_id;
	private Action<long> m_closed;

	public static CrewSettingWindow Instance { get; private set; }

	public CrewSettingHeroPart HeroPart { get { return m_hero_part; } }
	public CrewSettingCrewPart CrewPart { get { return m_crew_part; } }
	public CrewSettingDialog Dialog { get { return m_dialog; } }
	public long SelectedUserHeroID { get { return m_user_hero_id; } }

	public static CrewSettingWindow Create()
	{
		return (CrewSettingWindow)CreateContentAndFullWindow(PREFAB_PATH);
	}

	protected override void Awake()
	{
		base.Awake();
		Instance = this;
		m_dialog = new CrewSettingDialog(this);
	}

	protected override void OnDestroy()
	{
		if (Instance == this) {
			Instance = null;
		}
		base.OnDestroy();
	}

	public void OpenWindow(long user_hero_id, Action<long> closed)
	{
		m_user_hero_id = user_hero_id;
		m_closed = closed;
		SetActiveFullWindow(true);
		SetDelegate();
		Open();
		m_hero_part.Setup(user_hero_id);
		m_crew_part.Setup();
	}

	/// <summary>
	/// Shows the hero's crew and the crew list again after a change.
	/// </summary>
	public void Refresh()
	{
		m_hero_part.Setup(m_user_hero_id);
		m_crew_part.Reset();
	}

	protected override void OnClosed()
	{
		m_dialog.Close();
		base.OnClosed();
		if (m_closed != null) {
			m_closed(m_user_hero_id);
		}
	}

	/// <summary>
	/// Only the buttons the tutorial points at stay usable.
	/// </summary>
	public void TutorialSealedButtons()
	{
		m_crew_part.TutorialSealedButtons();
		SetCloseButtonsEnabled(false);
	}

	public void TutorialReleaseButtons()
	{
		m_crew_part.TutorialReleaseButtons();
		SetCloseButtonsEnabled(true);
	}

	private void SetCloseButtonsEnabled(bool enabled)
	{
		Collider close = m_full_window.m_close_button.GetComponent<Collider>();
		if (close != null) {
			close.enabled = enabled;
		}
	}
}
