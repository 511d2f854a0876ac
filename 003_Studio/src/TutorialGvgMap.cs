/*
 * Plays the guild_08 drama as an in-game phase. It handles no tutorial commands: any command only
 * logs a warning through TutorialCommandWarning, and IsTutorialCommandDone returns true at once so
 * the drama carries on.
 */
using UnityEngine;

public class TutorialGvgMap : TutorialPhaseSequenceBase
{
    /* ----------------------------------------
	 *  public override
	 * ----------------------------------------*/
	protected override string DramaFilePath
	{ 
		get{ return "Tutorial/ingame/guild_08"; }
	}

	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.gvg_map; } }
	public override TutorialType TutorialType {	get { return TutorialType.Ingame; } }
	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone ();
	}

	protected override void OnTutorialCommand( string param )
	{
		TutorialCommandWarning( param );
	}
	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
