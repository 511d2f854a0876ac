// Movement state of a battle character (CharaBase.m_move_state).
public enum CHARA_MOVE_STATE
{
}
