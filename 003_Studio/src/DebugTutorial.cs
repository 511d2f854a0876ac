/*
 * Singleton that lets testers override tutorial progress through two phase lists, intro and
 * ingame. Each list has a debug toggle and a selection drawn from its tutorial enum's names.
 * Selections load from PlayerPrefs on awake and are written back by SavePlayerPrefs. IntroNumber
 * and IngameNumber turn them into tutorial values, and the DrawGUI methods show the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugTutorial : SingletonBase<DebugTutorial>
{
	public bool IsValid{ get{ return intro.do_debug || ingame.do_debug; } }

	public int IntroNumber
	{ 
		get 
		{ 
			// With intro debugging off this returns 15 regardless of the selection.
			return intro.do_debug ? intro.selected_index : 15;
		} 
	}

	public int IngameNumber
	{
		get 
		{ 
			if( ingame.do_debug )
			{
				// The selected index picks an enum name, which is parsed back so the result is
				// that member's numeric value rather than the index. An index past the end is
				// reset to 0 first. If the third name's member were defined as 8, index 2 would
				// give 8.
				string[] names = System.Enum.GetNames( typeof(TutorialIngameDef) );
				if( names.Length <= ingame.selected_index ){ ingame.selected_index = 0; }
				TutorialIngameDef def = (TutorialIngameDef)System.Enum.Parse( typeof(TutorialIngameDef), names[ingame.selected_index] );
				return (int)def;
			}
			else return 0;
		} 
	}

	public class PhaseList
	{
		public TutorialType type;
		public int selected_index;
		public Vector2 scroll_pos;
		public string[] items;
		/// <summary>
		/// Shown by DrawGUI_Ingame and restored by DebugTutorialMenu when debugging is off; nothing
		/// in this class assigns it.
		/// </summary>
		public long server_progress;
		public bool do_debug;

		public PhaseList( TutorialType type ){ this.type = type; }
	
		public void DrawList()
		{
			GUILayout.BeginVertical();

			GUILayout.Label( type.ToString() );
			string list_title = "DEBUG " + type.ToString().ToUpper();
			do_debug = GUILayout.Toggle( do_debug, list_title );
			if( do_debug )
			{
				// Clamped before indexing because a stored index may exceed the list length.
				selected_index = Mathf.Clamp( selected_index, 0, items.Length - 1 );
				string select_item = items[selected_index];
				GUILayout.Label( select_item );
				// These widths are set on the shared GUI.skin, so they also apply to later scroll
				// views drawn with that skin.
				GUI.skin.verticalScrollbar.fixedWidth		= Screen.width / 25;
				GUI.skin.verticalScrollbarThumb.fixedWidth	= Screen.width / 25;
				scroll_pos = GUILayout.BeginScrollView( scroll_pos );
				// One column at 50 pixels per item, so 60 items make a grid 3000 pixels tall
				// inside the scroll view.
				int selected = GUILayout.SelectionGrid( selected_index, this.items, 1, GUILayout.Height( items.Length * 50 )  );
				if( selected != selected_index ){ selected_index = selected; }
				GUILayout.EndScrollView();	
			}
			else
			{
				GUILayout.Label( "Play on server progress." );
			}
			GUILayout.EndVertical();
		}
	}

	public PhaseList ingame;
	public PhaseList intro;

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();

		ingame	= new PhaseList(TutorialType.Ingame);
		intro	= new PhaseList(TutorialType.Intro);

		List<string> names = new List<string>();
		names.AddRange( System.Enum.GetNames(typeof(TutorialIntroDef)) );
		// None is removed only from the intro names; ingame keeps every name.
		names.Remove("None");
		intro.items = names.ToArray();
		
		names.Clear();
		names.AddRange( System.Enum.GetNames(typeof(TutorialIngameDef)) );
		ingame.items = names.ToArray();

		// Runs after both item lists are filled; loaded indices are clamped only when a list is
		// drawn.
		this.LoadPlayerPrefs();
	}

	public void LoadPlayerPrefs()
	{
		intro.selected_index = PlayerPrefs.GetInt( "intro_index", 15 );
		// bool.Parse reads the "true" or "false" strings SavePlayerPrefs writes; any other stored
		// text makes it throw.
		intro.do_debug = bool.Parse( PlayerPrefs.GetString( "debug_intro", "false" ) );
		ingame.selected_index = PlayerPrefs.GetInt( "ingame_index", 57 );
		ingame.do_debug = bool.Parse( PlayerPrefs.GetString( "debug_ingame", "false" ) );
	}

	public void SavePlayerPrefs()
	{
		PlayerPrefs.SetString( "debug_intro", intro.do_debug ? "true" : "false" );
		// When intro debugging is off, IntroNumber yields 15 and that is stored instead of the
		// chosen index.
		PlayerPrefs.SetInt( "intro_index", this.IntroNumber );
		PlayerPrefs.SetString( "debug_ingame", ingame.do_debug ? "true" : "false" );

		// ingame_index is saved as a position in the enum's value list: the loop finds the
		// position holding IngameNumber's value, and 0 is saved when no member matches.
		System.Array array = System.Enum.GetValues( typeof(TutorialIngameDef) );
		int count = 0;
		int current = this.IngameNumber;
		for( int i = 0; i < array.Length; ++i )
		{ if( (int)array.GetValue(i) == current ){ count = i; break; } }
		PlayerPrefs.SetInt( "ingame_index", count );
	}

	public string SelectingTutorial()
	{
		// When neither list is being debugged, only this leading newline is returned.
		string result = "\n";
		if( intro.do_debug )
		{
			if( 0 <= this.IntroNumber )
			{
				result += "\nIntro: ";
				result += (TutorialIntroDef)this.IntroNumber;
			}
		}
		if( ingame.do_debug )
		{
			// Intro values from 0 up are listed, but an ingame value must be above 0 to appear.
			if( 0 < this.IngameNumber )
			{
				result += "\nIngame: ";
				result += (TutorialIngameDef)this.IngameNumber;
			}
		}
		return result;
	}

	public void DrawGUI_BootStrap() 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.BeginVertical ("box", GUILayout.MaxWidth(Screen.width * 0.8f) );
		GUILayout.Label( "Select", "box" );
		
		GUILayout.BeginHorizontal();

		intro.DrawList();
		ingame.DrawList();

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}

	public void DrawGUI_Ingame() 
	{
		GUILayout.BeginHorizontal();
		GUILayout.Space(Screen.width * 0.3f) ;
		GUILayout.BeginHorizontal( "box", GUILayout.Width(300f) );

		// The raw progress number is cast to the enum and turned into flag names for display.
		string state = BitEnumExtension.BitEnum.GetEnumFlagString<TutorialIngameDef>( (TutorialIngameDef)ingame.server_progress );

		GUILayout.BeginVertical();

		GUILayout.Label( "saved state:" + state + " length:" + state.Length );

		ingame.DrawList();

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndHorizontal();
	}
}
