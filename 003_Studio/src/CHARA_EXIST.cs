// Whether a character is on the field.
public enum CHARA_EXIST
{
	OFF,
	ON,
}
