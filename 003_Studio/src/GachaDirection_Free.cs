using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The free-gacha reveal: shows the drawn items one after the other, then reports its end and
/// removes itself.
/// </summary>
public class GachaDirection_Free : MonoBehaviour
{
	/// <summary>
	/// Seconds each item stays on show.
	/// </summary>
	private const float SHOW_TIME = 1.0f;

	[SerializeField]
	private UICustomLabel m_item_text;

	public event Action eventDirectionEnd;

	public static GachaDirection_Free Create()
	{
		UnityEngine.Object asset = ResourceLoader.Load("Assets/Resources/Prefabs/gacha_free_direction.prefab");
		GameObject go = (GameObject)SceneManager.Instantiate(asset);
		return go.GetComponent<GachaDirection_Free>();
	}

	public void Begin(SvItemData[] items)
	{
		StartCoroutine(Direction(items));
	}

	private IEnumerator Direction(SvItemData[] items)
	{
		foreach (SvItemData item in items)
		{
			m_item_text.Clear();
			m_item_text.SetTagText(ItemUtil.CreateItemText(item.category, item.id, item.num));
			yield return new WaitForSeconds(SHOW_TIME);
		}
		if (eventDirectionEnd != null)
		{
			eventDirectionEnd();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
