/// <summary>
/// The logbook: the window of the dramas seen so far, opened from the home port's tab and the
/// debug menu; its list is the prefab's.
/// </summary>
public class DramaCollectionWindow : WindowContentBase
{
	const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Sim/drama_collection_window.prefab";

	public static DramaCollectionWindow Create()
	{
		DramaCollectionWindow window = Create<DramaCollectionWindow>( PREFAB_PATH, PANEL_TYPE.UI_DIALOG );
		window.Open();
		return window;
	}
}
