using UnityEngine;

/// <summary>
/// A part of the battle UI: BtlUI finds every one under it and calls Init once the battle is
/// set up and Exec each battle frame.
/// </summary>
public abstract class BtlUIComponent : MonoBehaviour
{
	public abstract void Init();

	public abstract void Exec();
}
