/*
 * Tutorial phase 9 that only plays the sim_05 drama; it handles no commands, warning on every one,
 * and reports each command as done immediately.
 */
using UnityEngine;
using Drama;
using Drama.Command;

public class TutorialSimHeroType : TutorialPhaseSequenceBase
{
	public TutorialSimHeroType()
	{
	}
	
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/sim_05"; }
	}
	
	public override int PhaseNumber
	{
		get { return 9; }
	}
	
	public override TutorialType TutorialType
	{
		get { return TutorialType.Ingame; }
	}
	
	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}
	
	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
