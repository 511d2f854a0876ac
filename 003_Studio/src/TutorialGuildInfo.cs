/*
 * Plays the guild_01 drama as an in-game phase; any command only logs a warning and counts as done
 * at once.
 */
using UnityEngine;

public class TutorialGuildInfo : TutorialPhaseSequenceBase
{
	public override void Begin(System.Action callbackDone)
	{
		// Stands in for base.Begin: it adds callbackDone to eventTutorialDone, requests the drama
		// only if it exists and caches the current scene's object in m_scene_object.
		this.eventTutorialDone += callbackDone;
		this.RequestDramaIfExist (this.DramaFilePath);
		m_scene_object = SceneManager.GetSceneObject( SceneManager.CurrentScene.name );
	}

    /* ----------------------------------------
	 *  public override
	 * ----------------------------------------*/
	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.guild_guild_info; } }
	public override TutorialType TutorialType {	get { return TutorialType.Ingame; } }
	protected override string DramaFilePath
	{ 
		get{ return "Tutorial/ingame/guild_01"; }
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
