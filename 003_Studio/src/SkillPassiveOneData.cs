/// <summary>
/// One passive effect of a hero skill (part of a ClHeroSkillData row): its kind, value, targets
/// and status change.
/// </summary>
public class SkillPassiveOneData
{
	public PASSIVE_TYPE passive_type;
	public float passive_value;
	public PASSIVE_TGT passive_tgt;
	public int passive_status_change;			// StatusChangeData のID
}
