using System;
using UnityEngine;
using Drama;
using Drama.Command;

/// <summary>
/// Plays the story dramas (Resources/Drama/NAME): Load reads the drama and plays it a line a frame;
/// IsLoading holds while it is read and IsFinished once its last line has played (or when no drama
/// plays). The RequestChangeScene calls play a drama and then change or go back a scene. Tutorial
/// command lines belong to the tutorial phases and are passed over here.
/// </summary>
public class DramaDataManager : SingletonBase<DramaDataManager>
{
	static bool s_loading = false;
	static bool s_playing = false;

	DramaScript m_drama = null;
	int m_line = 0;
	int m_replace_hero_id = 0;
	Action m_after = null;

	public static bool IsLoading
	{
		get { return s_loading; }
	}

	public static bool IsFinished
	{
		get { return !s_loading && !s_playing; }
	}

	/// <summary>
	/// The hero that the last battle's quest brought in (its awakening_personal_id), which an
	/// awakening drama shows; null when the battle brought none or the player does not hold it.
	/// </summary>
	public SvUserHeroData EnteringHero
	{
		get {
			if (GameWork.s_btl_result_data == null || GameWork.s_btl_result_data.result_data == null) {
				return null;
			}
			int personal_id = GameWork.s_btl_result_data.result_data.awakening_personal_id;
			if (personal_id == 0) {
				return null;
			}
			foreach (SvUserHeroData hero in UserDataManager.Heroes.Values) {
				if (hero.personal_id == personal_id) {
					return hero;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The hero shown in place of the drama's stand-in character in the dramas that follow.
	/// </summary>
	public void SetReplaceChara(int hero_id)
	{
		m_replace_hero_id = hero_id;
	}

	/// <summary>
	/// Reads the drama and starts it; with fade the screen fades in and out around it (nothing
	/// is drawn here). A drama that does not exist finishes at once.
	/// </summary>
	public void Load(string name, bool fade = false)
	{
		s_loading = true;
		m_drama = DramaScript.Load(name);
		s_loading = false;
		m_line = 0;
		s_playing = (m_drama != null);
		if (m_drama == null) {
			Debug.LogWarning("[Drama] no drama " + name);
			RunAfter();
		}
	}

	/// <summary>
	/// Plays the drama, then changes to the scene of param.
	/// </summary>
	public void RequestChangeScene(ChangeSceneParam param, string drama)
	{
		m_after = delegate() { SceneManager.ChangeScene(param); };
		Load(drama, true);
	}

	/// <summary>
	/// Plays the drama, then goes back to the scene before.
	/// </summary>
	public void RequestChangeScene_Back(string drama)
	{
		m_after = delegate() { SceneManager.BackScene(); };
		Load(drama, true);
	}

	void Update()
	{
		if (!s_playing) {
			return;
		}
		if (m_line >= m_drama.lines.Count) {
			s_playing = false;
			m_replace_hero_id = 0;
			RunAfter();
			return;
		}
		string line = m_drama.lines[m_line++];
		if (TutorialCommand.Parse(line) == null) {
			Debug.Log(m_replace_hero_id != 0 ? string.Format("[Drama] (hero {0}) {1}", m_replace_hero_id, line) : "[Drama] " + line);
		}
	}

	void RunAfter()
	{
		Action after = m_after;
		m_after = null;
		if (after != null) {
			after();
		}
	}

	protected override void OnSingletonDestroy()
	{
		s_loading = false;
		s_playing = false;
	}
}
