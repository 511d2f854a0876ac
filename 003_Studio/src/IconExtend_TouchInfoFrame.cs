/*
 * Shows a shared info window for an icon after it has been held for 0.25 s, and closes it on
 * release or on a drag longer than the threshold. The windows are static, one per icon category,
 * created by the first icon that needs one. s_list tracks live instances so the last one destroyed
 * also destroys the windows. Awake subscribes to the icon's touch listener, so it needs IconBase's
 * Awake to have run.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>タッチインフォフレーム表示機能クラス</summary>
[RequireComponent(typeof(IconBase))]
public class IconExtend_TouchInfoFrame :  IconExtend 
{
	private	IconBase 			target_icon;
	private	TouchInfoFrameBase 	target_frame;

	/// <summary>
	/// The default int.MaxValue means dragging never closes the window.
	/// </summary>
	public int drag_cancel_threshold = int.MaxValue;

	private static SimpleInfoWindow			s_hero_ship_info = null;
	private static UIResultGetItemWindow 	s_item_info = null;
	private static UIResultGetCrewWindow    s_crew_info = null;

	private static List<IconExtend_TouchInfoFrame> s_list = new List <IconExtend_TouchInfoFrame>(32);

	private void Awake()
	{
		target_icon = GetComponent <IconBase> ();
		target_icon.m_touch_listenter.onPress += OnPress_Button;
		target_icon.m_touch_listenter.onDrag  += OnDrag_Button;

		// Icon types not listed leave target_frame null.
		if ( target_icon.IconType == IconType.Hero ||
			 target_icon.IconType == IconType.Ship ||
			 target_icon.IconType == IconType.Obj )
		{
			if( s_hero_ship_info == null ) {

				s_hero_ship_info = SimpleInfoWindow.Create ();
			}

			target_frame = s_hero_ship_info;
		}
		else if ( target_icon.IconType == IconType.Item ||
				  target_icon.IconType == IconType.ItemRtsResult ||
				  target_icon.IconType == IconType.ItemLoginBonus )
		{
			if( s_item_info == null ) {

				s_item_info = UIResultGetItemWindow.Create ();
			}
			
			target_frame = s_item_info;
		}
		else if ( target_icon.IconType == IconType.Crew ) {

            if ( s_crew_info == null ){

                s_crew_info = UIResultGetCrewWindow.Create ();
            }

            target_frame = s_crew_info;
        }

        // Registered so OnDestroy can tell when the last instance goes.
        s_list.Add ( this );
	}

	private void OnDestroy()
	{
		if ( target_icon != null ) {
			target_icon.m_touch_listenter.onPress -= OnPress_Button;
			target_icon.m_touch_listenter.onDrag  -= OnDrag_Button;
		}

		s_list.Remove ( this );

		// The windows go with the last instance; the next Awake creates them again.
		if ( s_list.Count == 0 )
		{
			if( s_hero_ship_info != null ) {
				
				GameObject.Destroy( s_hero_ship_info.gameObject );
				s_hero_ship_info = null;
			}
			
			if( s_item_info != null ) {
				GameObject.Destroy( s_item_info.gameObject );
				s_item_info = null;
			}

			if( s_crew_info != null ) {
				GameObject.Destroy( s_crew_info.gameObject );
				s_crew_info = null;
			}
		}
	}

	private void OnOpen()
	{
		target_frame.Open ( target_icon );
		target_frame.gameObject.SetActive ( true );
	}

	private void Close()
	{
		// Cancels a pending open, so a tap shorter than 0.25 s never shows the window.
		this.CancelInvoke ( "OnOpen" );

		if ( target_frame.gameObject.activeSelf ){
			target_frame.Close();
			target_frame.gameObject.SetActive( false );
		}
	}

	private void OnPress_Button( GameObject go, bool press )
	{
		if ( press ){
			
			this.Invoke( "OnOpen", 0.25f );
		}
		else{

			Close ();
		}
	}
	
	private void OnDrag_Button( GameObject go, Vector2 delta )
	{
		if ( drag_cancel_threshold < delta.magnitude ){
			
			Close ();
		}
	}

	/// <summary>
	/// Only the hero, ship and object window is affected.
	/// </summary>
	public static void SetPanelDepth( int depth )
	{
		if( s_hero_ship_info != null ) {
            
            s_hero_ship_info.SetPanelDepth ( depth );
        }
    }
}
