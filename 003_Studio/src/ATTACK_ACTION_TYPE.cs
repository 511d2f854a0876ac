// Kind of attack action a skill target checks (BtlObject.IsSkillTgtActionAtk).
public enum ATTACK_ACTION_TYPE
{
}
