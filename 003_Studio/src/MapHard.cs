/// <summary>
/// Hard-mode map for series 6 that inserts dialogs at the hard-map place outside tutorials. Before
/// loading, it takes the battle result's hard-mode achievement into the map start data and requests
/// achievements.
/// </summary>
public class MapHard : MapNormal
{
	protected override int m_map_series
	{
		get
		{
			return 6;
		}
	}

	public override void InsertDialog_ExceptBackFromRTS()
	{
		base.InsertDialog_ExceptBackFromRTS();

		if (TutorialManager.IsTutorial == false)
		{
			InsertionDialogType[] insert_place = new InsertionDialogType[1];

			SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.MAP_HARD, insert_place);
		}
	}

	public override bool m_is_hard_mode
	{
		get
		{
			return true;
		}
	}

	public override void InitLoad()
	{
		if (GameWork.s_btl_result_data.result_data != null &&
			GameWork.s_btl_result_data.result_data.hardModeAchv != null)
		{

			// The result's achievement is cleared after it is copied, so a later load does not
			// pick it up again.
			GameWork.s_map_start_data.m_hard_achievement = GameWork.s_btl_result_data.result_data.hardModeAchv;
			GameWork.s_btl_result_data.result_data.hardModeAchv = null;
		}
		m_map_main.m_map_communication.GetHardModeAchievement();

		base.InitLoad();
	}
}
