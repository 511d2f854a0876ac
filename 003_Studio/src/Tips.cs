/*
 * Shows rotating tips, switching to the next one every 5 seconds or on click, and saves the next
 * index in PlayerPrefs so the rotation continues across sessions.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tips : MonoBehaviour {

	const int TIPS_TITLE_START_ID = 90000;

	const int TIPS_TEXT_START_ID = 95000;

	const float TIPS_TIMEOUT = 5.0f;

	public UILabel m_title;

	public UICustomLabel m_tips;

	public UIEventListener m_listener;

	float m_timer;

	int m_last_index;

	Dictionary<IPrimaryKey,object> m_title_dictionary;

	Dictionary<IPrimaryKey,object> m_text_dictionary;

	void Start () 
	{
		m_listener.onClick += OnClickTips;
		
		TextAsset title_data = ResourceLoader.Load("Assets/Resources/tips_title_data.txt") as TextAsset;
		TextAsset text_data = ResourceLoader.Load("Assets/Resources/tips_text_data.txt") as TextAsset;
		m_title_dictionary = DataTextLoader.CreateTextDictionary("tips_title_data", title_data.text);
		m_text_dictionary = DataTextLoader.CreateTextDictionary("tips_text_data", text_data.text);
		
		m_last_index = PlayerPrefs.GetInt("TIPS_INDEX", 0);
		SetTips();
	}
	
	void Update () 
	{
		m_timer += Time.deltaTime;
		
		if (m_timer > TIPS_TIMEOUT)
		{
			SetTips();
			// Reset rather than reduced, so each tip shows for a full 5 seconds whatever the frame
			// overshoot.
			m_timer = 0;
		}
	}

	void SetTips()
	{
		IdKey title_key = new IdKey( TIPS_TITLE_START_ID + m_last_index );
		// Wraps when the title for the index is missing; for example, with titles 90000 to 90004,
		// index 5 goes back to 0.
		if ( !m_title_dictionary.ContainsKey( title_key ) )
		{
			m_last_index = 0;
		}
		
		title_key = new IdKey( TIPS_TITLE_START_ID + m_last_index );
		// Title and text share the index: index 2 reads title 90002 and text 95002.
		IdKey text_key = new IdKey( TIPS_TEXT_START_ID + m_last_index );
		
		m_title.text = (string) m_title_dictionary[title_key];
		m_tips.SetTagText( (string) m_text_dictionary[text_key] );
		
		++m_last_index;
		// Stores the index of the tip to show next.
		PlayerPrefs.SetInt("TIPS_INDEX", m_last_index);
	}

	void OnClickTips(GameObject go)
	{
		SetTips();
		m_timer = 0;
	}
	
}
