/*
 * Blocks or greys out the IconBase on the same object while this component is enabled, and puts it
 * back when the component is disabled. Awake caches the icon, its UIButtonColor and that button's
 * normal colour, then starts disabled, so nothing changes until a subclass's Apply turns the
 * component on. DisableButton stores and clears the click handler, greys and freezes the button
 * and shows the state label. OnDisable reverses all of that. While enabled, Update drives an
 * optional AlternatingText that fades the state label between two texts through its TweenColor.
 */
using UnityEngine;
using System;

using BitEnumExtension;

public class IconExtend_UnableSelect : IconExtend {

	/// <summary>
	/// Found in Awake from the same GameObject; subclasses cast it to their concrete icon type.
	/// </summary>
	protected IconBase target;

	private UIButtonColor button;
	/// <summary>
	/// The button's normal colour before any greying, restored by OnDisable after DisableButton or
	/// DisableColor overwrote it with disabledColor.
	/// </summary>
	private Color defaultColor;

	//-------------------------------------
	
	private System.Action < IconBase > tmpEvntClicked;

	/// <summary>
	/// Created only by SetAlternateTextMode; Update executes it every frame while the component is
	/// enabled.
	/// </summary>
	private Procedure proc;

	protected AlternatingText altenator;

	//-----------------------------------------------

	private void Awake ()
	{
		target = GetComponent <IconBase> ();

		// Uses the icon's UIButton when one is assigned, otherwise a UIButtonColor on the icon
		// root; a button is needed because the next step reads its colour.
		button = target.GetButton();

		if ( button == null ){

			button = target.gameObject.GetComponent <UIButtonColor>();
		}
		
		defaultColor = button.defaultColor;
		
		// Starting disabled keeps Update idle and the icon clickable until a subclass enables the
		// component.
		enabled = false;
	}

	private void Update ()
	{
		if ( proc != null ) {
			
			proc.Execute ();
		}
	}

	/// <summary>
	/// Alternates only when the state label has a TweenColor; without one it shows just txt_1. Each
	/// call replaces the previous proc and alternator.
	/// </summary>
	protected void SetAlternateTextMode ( string txt_1, string txt_2 )
	{
		var tween = target.m_state_label.gameObject.GetComponent<TweenColor>();

		if ( tween != null ) {

			proc = new Procedure();

			altenator = new AlternatingText ( txt_1, txt_2, Color.cyan, target.m_state_label, tween );

			proc.Func = altenator.Update;
		}
		else {

			target.m_state_label.text = txt_1;
		}
	}
	
	//-----------------------------------------------

	private void OnEnable ()
	{
	}

	public virtual void Apply ()
	{
	}

	/// <summary>
	/// The handler is saved only while nothing is stored yet, so repeated calls keep the first real
	/// handler rather than a null or a replacement set later. Turning off UIButtonColor and
	/// UIButtonScale stops hover and press feedback as well as the colour change.
	/// </summary>
	protected virtual void DisableButton()
	{
		if ( target.eventClicked != null && tmpEvntClicked == null ){

			tmpEvntClicked = target.eventClicked;
		}

		target.eventClicked = null;

		button.defaultColor = button.disabledColor; 
		button.SetState( UIButtonColor.State.Disabled, true );
		button.enabled      = false;

		button.gameObject.GetComponent <UIButtonScale>().enabled = false;
		target.m_state_label.gameObject.SetActive( true );
	}

	/// <summary>
	/// Only the look changes: the click handler, the button components and the label's visibility
	/// stay as they are.
	/// </summary>
	protected virtual void DisableColor()
	{
		button.defaultColor = button.disabledColor; 
		button.SetState( UIButtonColor.State.Disabled, true );
	}

	protected virtual void OnDisable ()
	{
		if ( tmpEvntClicked != null ){

			target.eventClicked = tmpEvntClicked;
			tmpEvntClicked = null;
		}
		
		button.defaultColor = defaultColor; 
		// Switching to Disabled first makes the Normal call a real state change, so the restored
		// defaultColor is applied at once.
		button.SetState( UIButtonColor.State.Disabled, true );
		button.SetState( UIButtonColor.State.Normal, true );
		button.enabled      = true;

		button.gameObject.GetComponent <UIButtonScale>().enabled = true;

		target.m_state_label.gameObject.SetActive( false );

		// Puts the tween back to its own settings and the label back to its first text.
		if ( altenator != null ){
			
			altenator.ResetTweenDefault ();
		}

		// Keeps the Procedure but empties it, so alternation stops until SetAlternateTextMode runs
		// again.
		if ( proc != null ){
			proc.Func = null;
		}
	}
}

/// <summary>
/// Cycle: fade the label to clear over 0.5 s, swap the text and fade back in to that text's colour,
/// wait 1.2 s, and repeat. OnTweenFinish and Update advance the cycle, so Update must be called
/// every frame.
/// </summary>
public class AlternatingText
{
	private string txt_1;
	private string txt_2;

	private Color txt_1_col;
	private Color txt_2_col;

	private UILabel label;

	private TweenColor tween;
	private Color default_to;
	private Color default_from;
	private float default_duration;

	private Drama.TimeCounter timer;

	private EventDelegate finish_callback;
	

	public AlternatingText ( string txt_1, string txt_2, Color txt_2_col, UILabel label, TweenColor tween )
	{
		this.txt_1 = txt_1;
		this.txt_2 = txt_2;

		this.label = label;
		this.tween = tween;

		// The first text keeps whatever colour the label had at construction; the second uses the
		// colour passed in.
		txt_1_col = label.color;
		this.txt_2_col = txt_2_col;

		this.label.text = this.txt_1;

		// The tween's own values are saved so ResetTweenDefault can restore them after
		// ResetToBeginning overwrote them.
		default_to       = this.tween.to;
		default_from     = this.tween.from;
		default_duration = this.tween.duration;

		finish_callback = new EventDelegate( OnTweenFinish );

		ResetToBeginning ();
	}

	private void OnTweenFinish ()
	{
		if ( tween.direction == AnimationOrTween.Direction.Forward )
		{
			SwitchText ();
			tween.PlayReverse();
		}
		else if ( tween.direction == AnimationOrTween.Direction.Reverse )
		{
			// Reverse finished, meaning the new text is fully visible; Update replays forward once
			// this 1.2 s counter is reached.
			timer = new Drama.TimeCounter ( 1.2f, false );
		}
	}

	private void SwitchText ()
	{
		// A label text matching neither string is left unchanged.
		if ( label.text == txt_1 )
		{
			label.text    = txt_2;
			tween.from    = txt_2_col;
		}
		else if ( label.text == txt_2 )
		{
			label.text    = txt_1;
			tween.from    = txt_1_col;
		}
	}

	public void ResetToBeginning ()
	{
		tween.to       =  Color.clear;
		tween.duration = 0.5f;
		tween.style    = UITweener.Style.Once;
		
		tween.ResetToBeginning();
		// Enabling the reset tween starts the forward fade to clear.
		tween.enabled = true;

		tween.SetOnFinished( finish_callback );
    }
	
	public void ResetTweenDefault ()
	{
		tween.style    = UITweener.Style.PingPong;
		tween.to       = default_to;
		tween.from	   = default_from;
		tween.duration = default_duration;
		// Samples at 0 and removes the finish callback, so OnTweenFinish no longer runs and the
		// alternation stops.
		tween.Sample ( 0, false );
		tween.enabled = true;

		label.text    = txt_1;

		tween.RemoveOnFinished( finish_callback );
	}

	public void Update ()
	{
		if ( timer != null && timer.IsReached ) {

			tween.PlayForward ();

			// Clearing the timer makes each wait trigger the forward fade only once.
			timer = null;
		}
	}
}
