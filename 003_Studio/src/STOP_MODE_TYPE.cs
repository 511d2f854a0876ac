// What stops the battle's time.
public enum STOP_MODE_TYPE
{
	NONE,
}
