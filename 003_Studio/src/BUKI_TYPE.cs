// Hand that holds a weapon model.
public enum BUKI_TYPE
{
	RIGHT,
	LEFT,
}
