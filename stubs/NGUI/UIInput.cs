// Stand-in for NGUI's UIInput (NGUI widget kit): keeps its text value, shows it in its label and runs onChange when it changes. No keyboard is read.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public UILabel label;
	public int characterLimit = 0;
	public Color activeTextColor = Color.white;
	public OnValidate onValidate;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue;

	public string value
	{
		get { return mValue ?? ""; }
		set
		{
			if (value == null) value = "";
			if (this.value == value) return;
			mValue = value;
			if (label != null) label.text = value;
			EventDelegate.Execute(onChange);
		}
	}
}
