// Collision shape of a battle object.
public enum BTL_OBJ_COLI_TYPE
{
	SPHERE,
	CYLINDER,
}
