/*
 * Fills the text of the level-up popup that UIResultLevel creates and destroys when its listener
 * is clicked.
 */
using UnityEngine;

public class UIResultLevelAnim : MonoBehaviour
{
	public UILabel          m_levelup_label;
	public UIEventListener  m_levelup_listener;

	/// <summary>
	/// The base line is always shown; the stamina and friend lines are appended only for positive
	/// maxima, with {0} and {1} replaced.
	/// </summary>
	public void SetLevelUpAnimText(int stamina_max, int friend_max)
	{
		string levelup_anime_text = Localization.Get("DIALOG_CONTEXT_RESULT_LEVELUP_TEXT_STAMINA_FULL");

		if(stamina_max > 0)
		{
			levelup_anime_text += "\n" + Localization.Get("DIALOG_CONTEXT_RESULT_LEVELUP_TEXT_STAMINA_UP");
			levelup_anime_text  = levelup_anime_text.Replace("{0}", stamina_max.ToString());
		}

		if(friend_max > 0)
		{
			levelup_anime_text += "\n" + Localization.Get("DIALOG_CONTEXT_RESULT_LEVELUP_TEXT_FRIEND");
			levelup_anime_text  = levelup_anime_text.Replace("{1}", friend_max.ToString());
		}


		m_levelup_label.text = levelup_anime_text;
	}
}
