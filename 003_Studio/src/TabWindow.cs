/*
 * Provides a full window with an optional sort control. CreateTabWindow instantiates the prefab
 * with the sort area hidden, and CreateSortList shows that area and hands the callbacks and the
 * sort labels to RankingSortButton.
 */
using UnityEngine;

public class TabWindow : FullWindow
{
	/// @brief ソート用のボタン
	[SerializeField] private RankingSortButton	m_sort_button;
	[SerializeField] private GameObject			m_sort_root;


	public RankingSortButton SortButton { get { return m_sort_button; } }
	public GameObject SortRoot { get { return m_sort_root; } }

	/// @brief TabWindow 作成
	public static TabWindow CreateTabWindow(){
		string file_path = "Assets/Resources/Prefabs/Interfaces/Common/common_tab_window.prefab";
		Object pref = ResourceLoader.Load (file_path);
		GameObject instance = (GameObject)Object.Instantiate (pref);

		TabWindow tab_window = instance.GetComponent<TabWindow> ();
		// The sort area stays hidden until CreateSortList is called.
		tab_window.m_sort_root.SetActive (false);

		return tab_window;
	}

	public void CreateSortList(	System.Func<int,bool> can_sort_change 
								,System.Action sort_change_error
								,System.Action<int> sort_change
								,string[] sort_value
								,int default_sort_count = -1 )
	{
		m_sort_root.SetActive (true);
		
		m_sort_button.CanSortChange = can_sort_change;
		m_sort_button.SortChangeError = sort_change_error;
		m_sort_button.CreateSortList (sort_change,sort_value, default_sort_count);
	}

	public void SetButtonTitle(string text){
		m_sort_button.SetButtonTitle (text);
	}


	// Initは何もしない
	public override void Init(){

	}
}
