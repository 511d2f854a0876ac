/*
 * Shows one login-bonus day: it takes category and id from the first reward, loads its client
 * record and type root, then draws either that reward's icon and count or a generic item-set
 * picture when there are several rewards. It then sets the day title, the rare or normal frame and
 * title background, the today animation, and grey tinting for received past days. The collider is
 * turned off so the icon takes no taps.
 */
using UnityEngine;

public class ItemIconLoginBonus : ItemIcon
{
	public const string NORMAL_BG_SPRITE_NAME = "rarity_bg_01";
	public const string RARE_BG_SPRITE_NAME = "rarity_bg_02";
	public const string NORMAL_FRAME_SPRITE_NAME = "common_frame_01";
	public const string RARE_FRAME_SPRITE_NAME = "login_item_frame_rare";

	[SerializeField]
	private GameObject m_login_root;

	[SerializeField]
	private UILabel m_login_title;

	[SerializeField]
	private UISprite m_login_title_bg;

	[SerializeField]
	private UISprite m_login_frame;

	[SerializeField]
	private UILabel m_login_num;

	[SerializeField]
	private GameObject m_login_anim_obj;

	private SvLoginBonus m_login_bonus_data;

	public override IconType IconType
	{
		get
		{
			return IconType.ItemLoginBonus;
		}
	}

	public void SetLoginBonus(SvLoginBonus bonus, bool today, bool rare)
	{
		this.m_login_bonus_data = bonus;
		// reward_list must hold at least one entry; only the first decides category and id.
		this.m_item_category = this.m_login_bonus_data.reward_list[0].category;
		this.m_item_id = this.m_login_bonus_data.reward_list[0].id;
		this.SetData(this.m_item_category);
		// Count 1 only selects which root is shown; for a single reward the real count is written
		// afterwards.
		this.SetOtherItem(1, this.m_item_id);
		this.SetLoginBonus(today, rare);
	}

	private void SetLoginBonus(bool is_today, bool is_rare)
	{
		// Two or more rewards show the item-set picture with no count at all.
		if (this.m_login_bonus_data.reward_list.Length >= 2)
		{
			if (this.m_unit_type != null)
			{
				this.m_unit_type.gameObject.SetActive(false);
				this.m_unit_frame.gameObject.SetActive(false);
			}
			string texturePath = "Assets/Download/Textures/Item/S/item_icon_itemset.png";
			this.SetTexture(texturePath);
			this.m_spr_category.gameObject.SetActive(false);
			this.m_login_num.gameObject.SetActive(false);
			if (this.m_animal_num != null)
			{
				// Zeroes the training widgets, then hides the animal count, since a bundle has no
				// single count.
				this.SetTrainingItem(0, 0);
				this.m_animal_num.gameObject.SetActive(false);
			}
		}
		else
		{
			int num = this.m_login_bonus_data.reward_list[0].num;
			this.m_login_num.text = this.GetItemNum(num);
			this.SetIconSprite();
			this.SetTrainingItem(num, this.m_login_bonus_data.reward_list[0].id);
		}
		this.m_login_title.text = string.Format(Localization.Get("LOGIN_BONUS_DAY_OF"), this.m_login_bonus_data.seq_no);
		this.SetLoginBonusItemFrame(is_rare);
		this.SetLoginBonusItemNameBG(is_rare);
		this.m_login_anim_obj.SetActive(is_today);
		// Today's entry is never greyed, even when already received.
		this.SetLoginBonusReceived(this.m_login_bonus_data.is_received == 1 && !is_today);
		if (base.GetComponent<Collider>())
		{
			base.GetComponent<Collider>().enabled = false;
		}
	}

	private void SetLoginBonusAnimation(bool active)
	{
		this.m_login_anim_obj.SetActive(active);
	}

	private void SetLoginBonusItemFrame(bool rare)
	{
		this.m_login_frame.spriteName = ((!rare) ? "common_frame_01" : "login_item_frame_rare");
	}

	private void SetLoginBonusItemNameBG(bool rare)
	{
		this.m_login_title_bg.spriteName = ((!rare) ? "rarity_bg_01" : "rarity_bg_02");
	}

	private void SetLoginBonusReceived(bool received)
	{
		Color color = (!received) ? Color.white : Color.gray;
		// Tints every widget under the login root, white when not received and gray when received.
		UIWidget[] componentsInChildren = this.m_login_root.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget uIWidget in componentsInChildren)
		{
			uIWidget.color = color;
		}
	}
}
