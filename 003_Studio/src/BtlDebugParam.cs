/// <summary>
/// The battle's debug adjustments (DebugBtlMenu and the like change them at run time):
/// offsets added to the table's hit and flying-object values, SE frame shifts, and the
/// invincible / no-command switches per side. All start neutral.
/// </summary>
public class BtlDebugParam
{
	public static BtlDebugParam DBGPRM = new BtlDebugParam();

	// ヒット
	public int HIT_ADD_START_FRAME;
	public int HIT_ADD_END_FRAME;
	public float HIT_ADD_RADIUS;
	public float HIT_ADD_HEIGHT;
	public float HIT_ADD_OFS_X;
	public float HIT_ADD_OFS_Y;
	public float HIT_ADD_OFS_Z;
	public float HIT_ADD_TATE;
	public float HIT_ADD_YOKO;
	public float HIT_ADD_TAKASA;

	// 飛び道具
	public float FLY_ADD_OFS_PX;
	public float FLY_ADD_OFS_PY;
	public float FLY_ADD_OFS_PZ;
	public float FLY_ADD_OFS_PRX;
	public float FLY_ADD_OFS_PRY;
	public float FLY_ADD_OFS_PRZ;

	// SE
	public int ATTACK_ADD_SE_FRAME_1;
	public int ATTACK_ADD_SE_FRAME_2;
	public int ATTACK_ADD_SE_FRAME_3;
	public int ATTACK_ADD_SE_FRAME_4;
	public int ATTACK_ADD_SE_FRAME_5;

	// 味方(PL)と敵(EN)
	public bool DEBUG_PL_MUTEKI;
	public bool DEBUG_EN_MUTEKI;
	public bool DEBUG_PL_DEAD_ATK;
	public bool DEBUG_EN_DEAD_ATK;
	public bool DEBUG_PL_CHR_COM_OFF;
	public bool DEBUG_EN_CHR_COM_OFF;
}
