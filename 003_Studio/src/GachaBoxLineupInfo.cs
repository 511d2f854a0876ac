/*
 * Displays the box gacha message. Create returns null for a null or empty text; otherwise it
 * instantiates the info prefab and passes the text to its tag-aware label. SetParent then attaches
 * the object under a table with unit scale at the origin.
 */
using System;
using UnityEngine;

public class GachaBoxLineupInfo : MonoBehaviour
{
	[SerializeField]
	private UICustomLabel m_label_info;

	public GachaBoxLineupInfo()
	{
	}

	public static GachaBoxLineupInfo Create(string text)
	{
		GachaBoxLineupInfo component;
		if (string.IsNullOrEmpty(text))
		{
			component = null;
		}
		else
		{
			GameObject gameObject = (GameObject)ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/box_gacha_info.prefab");
			GameObject gameObject1 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			component = gameObject1.GetComponent<GachaBoxLineupInfo>();
			component.SetInfoText(text);
		}
		return component;
	}

	public void SetInfoText(string text)
	{
		this.m_label_info.SetTagText(text);
	}

	public void SetParent(Transform parent)
	{
		base.transform.parent = parent;
		base.transform.localScale = Vector3.one;
		base.transform.localPosition = Vector3.zero;
	}
}
