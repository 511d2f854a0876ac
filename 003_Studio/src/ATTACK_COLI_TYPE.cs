// Shape of an attack's hit area.
public enum ATTACK_COLI_TYPE
{
	SPHERE,
	CIRCLE,
	CAPSULE,
}
