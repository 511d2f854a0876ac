using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The RTS_1 phase of the intro tutorial: it starts in the battle scene, before the battle reads
/// its start data. The sample fleet (the sample user data that TutorialManager loads for the
/// phase) sails on the phase's quest as a quest battle does, and the phase answers the start
/// request itself (DummyCommunication) with the sample reply that stands in the same file. It
/// plays its drama (a command in it is warned about and counts as done at once) and ends when the
/// battle is over.
/// </summary>
public class TutorialRTS1 : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/rts_1"; }
	}

	/// <summary>The sample data of the phase: the user data and the start request's reply.</summary>
	protected virtual string SampleReply { get { return "UserData_RTS1"; } }

	protected virtual int QuestId { get { return 1; } }

	public override int PhaseNumber { get { return (int)TutorialIntroDef.RTS_1; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	bool m_drama_done = false;

	public override void Begin(Action callbackDone)
	{
		GameWork.s_btl_start_data = new BtlStartData();
		GameWork.s_btl_start_data.Init();
		SortieSelectWindow.SetSortiePlayerData(new List<SvShipAllData>(UserDataManager.Ships.Values));
		QuestUtil.SetLastQuest(QuestId);
		BtlStart.StartQuestBattle(QuestId);
		base.Begin(callbackDone);
	}

	/// <summary>
	/// The drama has played; the phase ends with the battle, which leaves the scene to the tutorial
	/// once its result is done (BtlMain's NEXT_SCENE does nothing during one).
	/// </summary>
	public override void End()
	{
		m_drama_done = true;
	}

	public override void Update()
	{
		base.Update();
		// The battle of this phase is the one that took the phase's start data (an earlier one
		// stays behind as BtlMain.GetBtlMain until this one starts).
		BtlMain battle = BtlMain.GetBtlMain();
		if (m_drama_done && battle.m_start_data == GameWork.s_btl_start_data && battle.m_mode == BATTLE_MODE.NEXT_SCENE) {
			m_drama_done = false;
			base.End();
		}
	}

	public override bool DummyCommunication(Type request_type, Action<bool, ServerWebResponse> callback)
	{
		if (request_type != typeof(GameStartQuestBattleRequest)) {
			return false;
		}
		GameStartQuestBattleResponse response = new GameStartQuestBattleResponse();
		IEnumerator parse = response.ParseResponse((Dictionary<string, object>)new ServerSimpleJSON(TutorialJSONLoader.Load(SampleReply).text, true).parse());
		while (parse.MoveNext()) {}
		callback(true, response);
		return true;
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
