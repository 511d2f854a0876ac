using UnityEngine;

/// <summary>
/// A sprite drawn over the battle (labels, marks): it is updated by its manager each battle frame
/// and turned to face the camera.
/// </summary>
public class BtlSpriteBase : MonoBehaviour
{
	public virtual void Exec()
	{
	}

	/// <summary>Turns the sprite to face the battle camera.</summary>
	public void CalcBillboard()
	{
		if (Camera.main == null) return;
		transform.rotation = BtlFunc.CalcBillboard();
	}
}
