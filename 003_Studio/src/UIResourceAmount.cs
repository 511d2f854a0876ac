/*
 * Shows one side's resource amounts and keeps them current through the game's resource-get event.
 * Init seeds the counts from user data for the player, or from CalcMaxReource for the enemy. Each
 * event adds to the player's counts and subtracts from the enemy's, then relabels.
 */
using UnityEngine;

public class UIResourceAmount : BtlUIComponent {

	public PLAYER_TYPE playerType;

	[System.Serializable]
	public class LabelDef
	{
		public RESOURCE_TYPE type;
		public UILabel label;
	}
	
	public LabelDef[] labels;

	private BtlPlayer player;
	private int[] crntNums;

	public override void Init()
	{
		player = BtlMain.GetBtlMain().GetBtlPlayer(playerType);
		BtlMain.GetBtlMain().m_game_param.eventResGet += this.OnResouceNumChanged;
		if (playerType == PLAYER_TYPE.PLAYER) {
			crntNums = new int[(int)RESOURCE_TYPE.NUM];
			crntNums[(int)RESOURCE_TYPE.GOLD] = UserDataManager.Param.gold;
			crntNums[(int)RESOURCE_TYPE.OIL] = UserDataManager.Param.food;
		}
		else {
			crntNums = player.CalcMaxReource();
		}
		ApplyLabels ();
	}
	
	void OnDestroy()
	{
		BtlMain.GetBtlMain().m_game_param.eventResGet -= this.OnResouceNumChanged;
	}

	public override void Exec () {
	}

	void ApplyLabels()
	{
		foreach (LabelDef def in labels) {
			// A label whose type index lies past the end of crntNums is skipped rather than
			// indexed.
			if (!(crntNums.Length > (int)def.type)) {
				continue;
			}
			def.label.text = SimFunc.GetResourcesStr(crntNums[(int)def.type]);
		}
	}

	void OnResouceNumChanged(int playerIdx, RESOURCE_TYPE type, int addValue)
	{
		if (playerType == PLAYER_TYPE.PLAYER) {
			crntNums[(int)type] += addValue;
		}else if (playerType == PLAYER_TYPE.ENEMY) {
			crntNums[(int)type] -= addValue;
		}
		ApplyLabels ();
	}
}
