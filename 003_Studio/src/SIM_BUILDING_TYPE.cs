/// <summary>
/// The home port's buildings by their landmark type (SimBuilding.m_sim_building_type): TRAINING is
/// the training camp, UPGRADE_SPACE the building that opens the upgrade (compose) screen, the one
/// that the job change unlocks.
/// </summary>
public enum SIM_BUILDING_TYPE
{
	TRAINING = (int)GameDefine.LandmarkType.Training,
	UPGRADE_SPACE = (int)GameDefine.LandmarkType.Transform,
}
