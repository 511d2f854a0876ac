/*
 * Plays the guild_06 drama and handles three commands: "s001" scrolls the sortie ship list, "s002"
 * puts a focus circle on the enemy-wave button and "s003" destroys that circle. Every command,
 * known or not, sets m_done at once, so the drama never waits on a command here.
 */
using UnityEngine;

public class TutorialGuildChainSortie : TutorialPhaseSequenceBase
{
	private FocusCircle m_circle;
	private bool m_done;
	Drama.TimeCounter timer;
	
	private Procedure m_proc = new Procedure();

    /* ----------------------------------------
	 *  public override
	 * ----------------------------------------*/
	protected override string DramaFilePath
	{ 
		get{ return "Tutorial/ingame/guild_06"; }
	}

	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.guild_chain_sortie; } }
	public override TutorialType TutorialType {	get { return TutorialType.Ingame; } }
	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone ();
	}

	protected override void OnTutorialCommand( string param )
	{
		m_done = false;

		switch (param)
		{
			case "s001":		SortieSelect.m_window.ChangeSortieShipsScroll(1);		m_done = true;	break;
			case "s002":		Focus_Button();											m_done = true;	break;	// 難易度クエストボタンのフォーカス
			// Expects "s002" to have run first, since m_circle is only created there.
			case "s003":		GameObject.Destroy(m_circle.gameObject);				m_done = true;	break;	// 難易度クエストボタンのフォーカス解除
			default:			m_done = true; TutorialCommandWarning( param );							break;
		}
	}
	protected override bool IsTutorialCommandDone()
	{
		return m_done;
	}

	public override void Update ()
	{
		base.Update ();

		m_proc.Execute();
	}
	private void Focus_Button()
	{
		var button = SortieSelect.m_window.GetEnemyWaveButton();
		BoxCollider box = button.gameObject.GetComponent<BoxCollider>();
		
		m_circle = FocusCircle.Create();
		if( button.gameObject != null )
		{
			// The circle is twice the button collider size, so a 120x60 box gives 240x120, and it
			// gets no touch callback.
			m_circle.SetTarget( button.gameObject, (int)(box.size.x * 2), (int)(box.size.y * 2), Vector3.zero, null);
		}
	}
}
