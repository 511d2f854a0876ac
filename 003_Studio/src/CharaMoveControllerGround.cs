/// <summary>
/// Movement of a walking unit: it falls with full gravity and swims once in the sea.
/// </summary>
public class CharaMoveControllerGround : CharaMoveController
{
	public override float GetGravity()
	{
		return GRAVITY;
	}
}
