/*
 * Sets up the dockyard screen once the data tables finish loading. It builds the dockyard UI and a
 * top window bar inside one UI group and wires the bar's close button to going back a scene. It
 * then registers the object with StaticManager until the object is destroyed. UI stays null until
 * this setup has run.
 */
using System.Collections;
using UnityEngine;


public class DockyardMain : SceneObject {
	FullWindow bar_top;
	DockyardUI	m_dockyard_ui;

	public DockyardUI UI{ get { return m_dockyard_ui; } }

	private IEnumerator Start() {
		while( DataTableManager.IsLoading() == true ) {
			yield return null;
		}
		
		UIManager.BeginGroup( "dockyard" );
		
		string name = "Assets/Resources/Prefabs/Interfaces/Dockyard/DockyardUIRoot.prefab";
		
		var	obj = UIManager.Create( name, null, null );
		m_dockyard_ui = obj.GetComponent<DockyardUI>();

		var	go = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab", null, "bar_top" );
		bar_top = go.GetComponent<FullWindow>();

		bar_top.BgVisible = false;
		bar_top.CloseButtonDelegate = OnClicked_BackScene;
		
		UIManager.EndGroup();

		// The object is pushed only after setup completes, and OnSingletonDestroy pops the same
		// object.
		StaticManager.Push( gameObject );
	}

	protected override void OnSingletonDestroy() {
		base.OnSingletonDestroy();
		StaticManager.Pop( gameObject );
	}


	public override void OnRebootTransition() {
		// Marks SimGround for destruction on the next scene change before the base reboot
		// transition runs.
		SimGround.EnableDestoryWhenChangeScene();
		
		base.OnRebootTransition();
	}
	
	void OnClicked_BackScene( GameObject btn ) {
		SceneManager.BackScene();
	}


	void SendMessageBack() {
		// During a tutorial, the back action opens the quit confirmation instead of leaving the
		// screen.
		if ( TutorialManager.IsTutorial == true ) {
			ApplicationQuitConfirmDialog.Open();
			return;
		}
		OnClicked_BackScene( gameObject );
	}
}
