/*
 * Builds the clear popup from a prefab, or from a bare object when the prefab yields none, and
 * fills its labels through Label. Open is the only way in: it runs Set, then SetRewards when guild
 * rewards come, and SetSeasonText may be called on the result afterwards. A click closes it and
 * answers the callback once, with Accept.
 */
using System;
using UnityEngine;

/// <summary>
/// The "quest clear" direction over the map: the text of the clear, the gold, food and gems won
/// (the gems of a three-star clear and a guild command's rewards added), any other rewards; a tap
/// closes it and answers the callback with Accept.
/// </summary>
public class MapQuestClearDirection : MonoBehaviour
{
	const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Map/quest_clear_direction.prefab";

	public UILabel m_direction_label;
	public UILabel m_gold_label;
	public UILabel m_food_label;
	public UILabel m_cp_label;
	public UILabel m_season_label;
	public UIEventListener m_close_button;

	Action<WindowResponse.Reply> m_callback;
	SvItemData[] m_rewards = new SvItemData[0];
	bool m_is_quest;
	bool m_is_travel;

	public static MapQuestClearDirection Open( bool is_quest, bool is_travel, int gold, int food, Action<WindowResponse.Reply> callback,
	                                           string direction, int cp, int cp_3star = 0, SvItemData[] guild_cmd_reward = null )
	{
		GameObject obj = Instantiate( ResourceLoader.Load( PREFAB_PATH ) ) as GameObject;
		// The as-cast gives null when the loaded asset is not a GameObject; the bare object then
		// gets the component added, and Label creates every label as a child.
		if ( obj == null )
		{
			obj = new GameObject( "quest_clear_direction" );
		}
		obj.SetActive( true );
		MapQuestClearDirection dir = obj.GetComponent<MapQuestClearDirection>();
		if ( dir == null )
		{
			dir = obj.AddComponent<MapQuestClearDirection>();
		}
		// The cp label shows the sum: with cp 30 and cp_3star 10 it shows GetResourcesStr(40).
		dir.Set( is_quest, is_travel, gold, food, callback, direction, cp + cp_3star );
		if ( guild_cmd_reward != null )
		{
			dir.SetRewards( guild_cmd_reward );
		}
		return dir;
	}

	void Set( bool is_quest, bool is_travel, int gold, int food, Action<WindowResponse.Reply> callback, string direction, int cp )
	{
		m_is_quest = is_quest;
		m_is_travel = is_travel;
		m_callback = callback;
		m_direction_label = Label( m_direction_label, "direction", direction );
		m_gold_label = Label( m_gold_label, "gold", SimFunc.GetResourcesStr( gold ) );
		m_food_label = Label( m_food_label, "food", SimFunc.GetResourcesStr( food ) );
		m_cp_label = Label( m_cp_label, "cp", SimFunc.GetResourcesStr( cp ) );
		// With no assigned button, the listener sits on the root object itself, so a click
		// anywhere on it closes the popup; assigning onClick with = drops any earlier handler.
		if ( m_close_button == null )
		{
			m_close_button = UIEventListener.Get( gameObject );
		}
		m_close_button.onClick = go => Close();
	}

	/// <summary>
	/// Returns the given label, or a new child label, so callers store the result back and a later
	/// call reuses it.
	/// </summary>
	UILabel Label( UILabel label, string name, string text )
	{
		if ( label == null )
		{
			GameObject obj = new GameObject( name );
			obj.transform.parent = transform;
			label = obj.AddComponent<UILabel>();
		}
		label.text = text;
		return label;
	}

	public void SetRewards( SvItemData[] items )
	{
		m_rewards = items ?? new SvItemData[0];
	}

	public void SetSeasonText( string text )
	{
		m_season_label = Label( m_season_label, "season", text );
	}

	void Close()
	{
		// The callback is cleared before it runs, so a second click before Destroy takes effect
		// finds null and cannot answer twice.
		Action<WindowResponse.Reply> callback = m_callback;
		m_callback = null;
		Destroy( gameObject );
		if ( callback != null )
		{
			callback( WindowResponse.Reply.Accept );
		}
	}
}
