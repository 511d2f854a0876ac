/*
 * Adds a shadow under the result icon: after the base SetItem, the shadow copies the main texture,
 * except for categories 18 and 17 and training items, where it is hidden.
 */
using UnityEngine;

public class ItemIconResult : ItemIcon
{
	[SerializeField]
	private UITexture m_result_shadow;

	public override IconType IconType
	{
		get
		{
			return IconType.ItemRtsResult;
		}
	}

	public override void SetItem(int item_category, int id, int num)
	{
		base.SetItem(item_category, id, num);
		this.SetResult(num);
	}

	private void SetResult(int num)
	{
		if (this.m_item_category != 18 && this.m_item_category != 17 && !ItemUtil.IsTrainingItem(this.m_item_category))
		{
			this.SetIconSprite();
			this.m_result_shadow.mainTexture = this.m_main_texture.mainTexture;
		}
		else
		{
			this.SetIconSprite();
			this.m_result_shadow.gameObject.SetActive(false);
		}
	}
}
