/*
 * Scene object for the shop scene. Once the data tables have loaded, it builds the shared shop UI
 * root and leaves enabled only the UI component of the shop chosen in the static s_shoptype. It
 * then adds a top bar whose close button returns to the previous scene. Callers set s_shoptype
 * before changing scene, and it is reset to Scout when this object is destroyed. The game object
 * is pushed onto StaticManager at the end of Start and popped on destroy.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ScoutMain : SceneObject
{
	/**
	 * enum shop tyep
	 * default: Scout
	 */
	public enum ShopType
	{
	    Scout,
	    DecoPointShop,
	    GrandArenaShop,
	}
	
	/**
	 * set shop type before change scene
	 */
	public static ScoutMain.ShopType s_shoptype;

	/// <summary>
	/// Forwarded to ScoutUI only when the Scout shop is shown.
	/// </summary>
	public bool develop;
	
	/* 
	 * private member
	 */
	private FullWindow    bar_top;

	/**
	 * Constructor
	 */
	public ScoutMain()
	{
	}

	/**
	 * start
	 */
	private IEnumerator Start()
	{
		while (DataTableManager.IsLoading()) yield return null;

		//create panel
		UIManager.BeginGroup("scout");

		//create ui root
		const string UIRoot_name = "Assets/Resources/Prefabs/Interfaces/Scout/ScoutUIRoot.prefab";
		GameObject obj = UIManager.Create(UIRoot_name, null);
		// The root prefab carries all three shop components, and the two not chosen are disabled.
		// For GrandArenaShop, ScoutUI and DecoPointShopUI are disabled and GaShopUI stays enabled.
		if (s_shoptype == ShopType.Scout)
		{
            if (this.develop)
            {
                var scout = obj.GetComponent<ScoutUI>();
                scout.develop = this.develop;
            }

            var comp = obj.GetComponent<DecoPointShopUI>();
            comp.enabled = false;
            var gsu = obj.GetComponent<GaShopUI>();
            gsu.enabled = false;
		}
		else if (s_shoptype == ShopType.DecoPointShop)
		{
			var comp = obj.GetComponent<ScoutUI>();
			comp.enabled = false;
            var gsu = obj.GetComponent<GaShopUI>();
            gsu.enabled = false;
		}
		else if (s_shoptype == ShopType.GrandArenaShop)
		{
            var comp = obj.GetComponent<ScoutUI>();
            comp.enabled = false;
            var dps = obj.GetComponent<DecoPointShopUI>();
            dps.enabled = false;
		}

		//create bar top
		const string bar_top_name = "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab";
		var go = UIManager.Create(bar_top_name, null, "bar_top");
		this.bar_top = go.GetComponent<FullWindow>();
		this.bar_top.BgVisible = false;
		// The top bar's close button leads to the same back-scene transition as the OS back button
		// outside the tutorial.
		this.bar_top.CloseButtonDelegate = this.OnClicked_BackScene;

		UIManager.EndGroup();
		
		//FullWindow-CloseButton
		StaticManager.Push(gameObject);
	}
	
	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		
		// Resetting here makes the next scene entry open the Scout shop unless a caller sets
		// another type first.
		ScoutMain.s_shoptype = ScoutMain.ShopType.Scout;

		StaticManager.Pop(gameObject);
	}

	public override void OnRebootTransition()
	{
		SimGround.EnableDestoryWhenChangeScene();

		base.OnRebootTransition();
	}

	/** 
	 * transition to previous scene
	 */
	private void OnClicked_BackScene(GameObject btn)
	{
		SceneManager.BackScene(true, false);
	}
	
	/**
	 * Back scene process on OS button.
	 */
	private void SendMessageBack()
	{
		// During the tutorial the OS back button opens the quit confirmation instead of leaving
		// the scene.
		if (TutorialManager.IsTutorial)
		{
			// Show quit confirmation dialog on finished tutorial.
			ApplicationQuitConfirmDialog.Open();
		}
		else
		{
			OnClicked_BackScene(gameObject);
		}
	}
}
