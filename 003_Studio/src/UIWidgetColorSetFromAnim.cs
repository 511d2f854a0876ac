/*
 * Copies the public color onto a UIWidget whenever the two differ, also in edit mode; Awake seeds
 * it from the widget.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIWidgetColorSetFromAnim : MonoBehaviour
{
	public UIWidget target;
	public Color color;

	void Awake()
	{
		if (target == null) {
			target = GetComponent<UIWidget>();
		}
		color = target.color;
	}
	void Update ()
	{
		if (target.color != color) {
			target.color = color;
		}
	}
}
