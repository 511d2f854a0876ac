/*
 * Displays one item as an NGUI icon: SetItem stores the category and id, loads the client item
 * record for the category, then picks a texture and overlay sprite by category and writes a "×n"
 * count. Exactly one of three child roots is shown afterwards: training items use the animal root
 * with a rarity bar, job-change items use the star root, and all others use the normal root. Awake
 * records the prefab's texture size and star width, which later calls restore or scale from, so it
 * must run before any SetItem. The Extend_ methods attach or reuse companion components that add
 * an info window or an unselectable state.
 */
using UnityEngine;

public class ItemIcon : IconBase
{
	[SerializeField]
	protected GameObject m_btn_root;

	[SerializeField]
	protected UISprite m_spr_category;

	[SerializeField]
	protected GameObject m_root_normal;

	[SerializeField]
	protected UILabel m_btn_num;

	[SerializeField]
	protected UISprite m_unit_type;

	[SerializeField]
	protected UISprite m_unit_frame;

	[SerializeField]
	protected GameObject m_root_animal;

	[SerializeField]
	protected UISprite m_animal_rarity;

	[SerializeField]
	protected UILabel m_animal_num;

	[SerializeField]
	protected GameObject m_root_job_change_rarity;

	[SerializeField]
	protected UISprite m_job_change_rarity_stars;

	[SerializeField]
	protected GameObject m_job_change_require_base;

	[SerializeField]
	protected UILabel m_job_change_require_label;

	[SerializeField]
	protected UILabel m_job_change_num;

	[SerializeField]
	protected GameObject m_fixed_drop_obj;

	/// <summary>
	/// Set only by the SvItemData overload of SetItem; the parameterless GetItemNum, UpdateNum and
	/// both extension components read its count or the record itself.
	/// </summary>
	private SvItemData m_sv_item_data;

	/// <summary>
	/// Client table row for the category, or null for category -1; while null, every count label is
	/// empty and generic items fall back to the item-set picture.
	/// </summary>
	private ClItemData m_cl_item_data;

	protected int m_item_category;

	protected int m_item_id;

	private const int RARITY_STAR_WIDTH = 32;

	/// <summary>
	/// Captured in Awake; SetIconSprite restores the texture to this size, and SetJobChangeItem
	/// multiplies the star width by rarity.
	/// </summary>
	private int def_tex_width;

	private int def_tex_height;

	private int init_job_change_rarity_star_width;

	public const string ITEM_ICON_HYBRID = "item_icon_itemset";

	public const string ITEM_ICON_TEX_PATH = "Assets/Download/Textures/Item/S/";

	public const string ITEM_ICON_JOB_CHANGE_MATERIAL = "item_icon_job_item";

	public override IconType IconType
	{
		get
		{
			return IconType.Item;
		}
	}

	public SvItemData SvData
	{
		get
		{
			return this.m_sv_item_data;
		}
	}

	public ClItemData ClData
	{
		get
		{
			return this.m_cl_item_data;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Read before any SetItem call touches the widgets, so these are the prefab's own values
		// that later calls return to.
		this.def_tex_height = this.m_main_texture.height;
		this.def_tex_width = this.m_main_texture.width;
		this.init_job_change_rarity_star_width = this.m_job_change_rarity_stars.width;
	}

	/// <summary>
	/// Keeps the server record for later count refreshes and extensions, fills the icon, then
	/// toggles the fixed-drop marker; item_data must not be null.
	/// </summary>
	public void SetItem(SvItemData item_data, bool fixed_drop = false)
	{
		this.m_sv_item_data = item_data;
		this.SetItem(item_data.category, item_data.id, item_data.num);
		this.SetFixedDropLabel(fixed_drop);
	}

	/// <summary>
	/// SetData must run first because SetIconSprite and GetItemNum both read the client record it
	/// loads.
	/// </summary>
	public virtual void SetItem(int item_category, int id, int num)
	{
		this.m_item_category = item_category;
		this.m_item_id = id;
		this.SetData(item_category);
		this.SetButton(num);
		this.SetOtherItem(num, id);
	}

	public void SetMaterialTest()
	{
		this.SetItem(35, 0, 1);
	}

	protected void SetData(int item_category)
	{
		// -1 means no item, so the client record is cleared instead of looked up.
		if (item_category == -1)
		{
			this.m_cl_item_data = null;
			return;
		}
		this.m_cl_item_data = DataTableManager.GetData<ClItemData>(item_category);
	}

	private void SetButton(int num)
	{
		this.SetIconSprite();
		// Writes only the normal root's count label; the animal and job-change labels are filled
		// by SetOtherItem.
		this.m_btn_num.text = this.GetItemNum(num);
	}

	/// <summary>
	/// Takes the count from the stored server record, so it reflects changes made to that record
	/// since SetItem.
	/// </summary>
	public void UpdateNum()
	{
		this.m_btn_num.text = this.GetItemNum();
		if (this.m_animal_num != null)
		{
			this.m_animal_num.text = this.GetItemNum();
		}
		if (this.m_job_change_num != null)
		{
			this.m_job_change_num.text = this.GetItemNum();
		}
	}

	protected void SetOtherItem(int num, int id)
	{
		// Training is checked first, so an item that is both counts only as training, and flag2 is
		// true only for job-change items.
		bool flag = ItemUtil.IsTrainingItem(this.m_item_category);
		bool flag2 = !flag && JobChangeUtil.IsJobChangeItem(this.m_item_category);
		this.m_root_animal.SetActive(flag);
		this.m_root_job_change_rarity.SetActive(flag2);
		this.m_root_normal.SetActive(!flag && !flag2);
		if (flag)
		{
			this.SetTrainingItem(num, id);
			return;
		}
		if (flag2)
		{
			this.SetJobChangeItem(num, id);
		}
	}

	protected void SetTrainingItem(int num, int id)
	{
		if (this.m_root_animal != null)
		{
			if (this.m_animal_rarity != null)
			{
				// Bar width is rarity times 32 pixels, e.g. rarity 4 gives a width of 128.
				this.m_animal_rarity.width = ItemUtil.GetTrainingItemRarity(this.m_item_category, id) * 32;
			}
			if (this.m_animal_num != null)
			{
				this.m_animal_num.text = this.GetItemNum(num);
			}
		}
	}

	protected void SetJobChangeItem(int num, int id)
	{
		if (this.m_job_change_rarity_stars != null)
		{
			SvItemJobChangeData svItemJobChangeData = BaseDataManager.GetSvItemJobChangeData(id);
			// Scales the prefab star width by rarity: with a 30-pixel prefab width and rarity 3
			// the width becomes 90.
			this.m_job_change_rarity_stars.width = svItemJobChangeData.rarity * this.init_job_change_rarity_star_width;
		}
		if (this.m_job_change_num != null)
		{
			this.m_job_change_num.text = this.GetItemNum(num);
		}
	}

	protected void SetIconSprite()
	{
		// Restores the prefab size first so every branch below starts from the same dimensions,
		// whatever the icon showed before.
		if (this.m_main_texture.width != this.def_tex_width)
		{
			this.m_main_texture.width = this.def_tex_width;
		}
		if (this.m_main_texture.height != this.def_tex_height)
		{
			this.m_main_texture.height = this.def_tex_height;
		}
		// m_unit_frame is handled together with m_unit_type, so both are assigned or both left
		// empty; only the category-18 branch shows them again.
		if (this.m_unit_type != null)
		{
			this.m_unit_type.gameObject.SetActive(false);
			this.m_unit_frame.gameObject.SetActive(false);
		}
		// Category 18 draws a hero texture with the client record's sprite as overlay, so the
		// category needs a table row; the hero's awakened state picks the type icon.
		if (this.m_item_category == 18)
		{
			string texturePath = HeroUtil.GetTexturePath(this.m_item_id, CharacterData.CHARA_TEX_SIZE.S_SIZE);
			this.SetTexture(texturePath);
			this.m_spr_category.gameObject.SetActive(true);
			this.m_spr_category.spriteName = this.m_cl_item_data.item_icon_name;
			if (this.m_unit_type != null)
			{
				this.m_unit_type.spriteName = HeroUtil.GetHeroTypeIconName(this.m_item_id, HeroUtil.IsAwoken(this.m_item_id), 0);
				this.m_unit_type.gameObject.SetActive(true);
				this.m_unit_frame.spriteName = HeroUtil.GetHeroIconShipFrameName(this.m_item_id);
				this.m_unit_frame.gameObject.SetActive(true);
				return;
			}
		}
		else
		{
			// Categories 4 and 17 both draw a ship texture at level 1; only 17 adds the category
			// overlay.
			if (this.m_item_category == 4)
			{
				string shipTexturePath = ShipBase.GetShipTexturePath(this.m_item_id, 1);
				this.SetTexture(shipTexturePath);
				this.m_spr_category.gameObject.SetActive(false);
				return;
			}
			if (this.m_item_category == 17)
			{
				string shipTexturePath2 = ShipBase.GetShipTexturePath(this.m_item_id, 1);
				this.SetTexture(shipTexturePath2);
				this.m_spr_category.gameObject.SetActive(true);
				this.m_spr_category.spriteName = this.m_cl_item_data.item_icon_name;
				return;
			}
			// When no ticket record exists for the id, no assignment runs, so the texture and
			// overlay keep whatever they last showed.
			if (this.m_item_category == 10)
			{
				SvItemGachaTicketData gachaTicketData = BaseDataManager.GetGachaTicketData(10, this.m_item_id);
				if (gachaTicketData != null)
				{
					string text = "Assets/Download/Textures/Item/S/" + gachaTicketData.icon_name;
					this.SetTexture(text);
					this.m_spr_category.gameObject.SetActive(false);
					return;
				}
			}
			else
			{
				// Job-change items use their record's icon file with the fixed job-item overlay
				// sprite.
				if (JobChangeUtil.IsJobChangeItem(this.m_item_category))
				{
					SvItemJobChangeData svItemJobChangeData = BaseDataManager.GetSvItemJobChangeData(this.m_item_id);
					string text2 = "Assets/Download/Textures/Item/S/" + svItemJobChangeData.icon_name;
					this.SetTexture(text2);
					this.m_spr_category.gameObject.SetActive(true);
					this.m_spr_category.spriteName = "item_icon_job_item";
					return;
				}
				if (ItemUtil.IsTrainingItem(this.m_item_category))
				{
					// Falls back to the item-set picture when no training record matches the
					// category and id.
					string text3 = "Assets/Download/Textures/Item/S/item_icon_itemset.png";
					SvItemTrainingData itemTraningData = BaseDataManager.GetItemTraningData(this.m_item_category, this.m_item_id);
					if (itemTraningData != null)
					{
						text3 = "Assets/Download/Textures/Item/S/" + itemTraningData.icon_s_name + ".png";
					}
					this.SetTexture(text3);
					this.m_spr_category.gameObject.SetActive(false);
					return;
				}
				if (this.m_item_category == 42)
				{
					SvItemKeyData itemKeyData = BaseDataManager.GetItemKeyData(this.m_item_id);
					string text4 = "Assets/Download/Textures/Item/S/" + itemKeyData.icon_name;
					this.SetTexture(text4);
					this.m_spr_category.gameObject.SetActive(false);
					return;
				}
				// Default case: the client record's icon name plus ".png", or the item-set picture
				// when there is no record.
				string text5;
				if (this.m_cl_item_data == null)
				{
					text5 = "Assets/Download/Textures/Item/S/item_icon_itemset.png";
				}
				else
				{
					text5 = "Assets/Download/Textures/Item/S/" + this.m_cl_item_data.item_icon_name + ".png";
				}
				this.SetTexture(text5);
				this.m_spr_category.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Empty when there is no client record, otherwise a multiplication sign followed by the count,
	/// e.g. 12 gives "×12".
	/// </summary>
	protected string GetItemNum(int num)
	{
		if (this.m_cl_item_data == null)
		{
			return string.Empty;
		}
		return "×" + num;
	}

	protected string GetItemNum()
	{
		return this.GetItemNum(this.m_sv_item_data.num);
	}

	protected string GetItemNum(SvItemData item_data)
	{
		return this.GetItemNum(item_data.num);
	}

	public void SetNoneNumFlag(bool flag)
	{
		// true shows the count labels and false hides them; the animal and job-change labels are
		// optional on the prefab.
		this.m_btn_num.gameObject.SetActive(flag);
		if (this.m_animal_num != null)
		{
			this.m_animal_num.gameObject.SetActive(flag);
		}
		if (this.m_job_change_num != null)
		{
			this.m_job_change_num.gameObject.SetActive(flag);
		}
	}

	public void SetJobChangeRequireNumber(int own_num, int require_num)
	{
		this.m_job_change_require_base.SetActive(true);
		// Shows owned over required, e.g. 3 and 5 give "3/5", and applies the shortage color only
		// when owned is below required.
		this.m_job_change_require_label.text = string.Concat(new object[]
		{
			string.Empty,
			own_num,
			"/",
			require_num
		});
		if (own_num < require_num)
		{
			ColorCode.ApplyColor_Label(this.m_job_change_require_label, ColorType.LessResource);
		}
	}

	public void Extend_UnableSelect(ItemIconExtend_UnableSelect.Situation situation)
	{
		// Reuses the component if present; None disables it without calling Apply, and any other
		// value enables and applies it.
		ItemIconExtend_UnableSelect itemIconExtend_UnableSelect = base.gameObject.GetComponent<ItemIconExtend_UnableSelect>();
		if (itemIconExtend_UnableSelect == null)
		{
			itemIconExtend_UnableSelect = base.gameObject.AddComponent<ItemIconExtend_UnableSelect>();
		}
		itemIconExtend_UnableSelect.situation = situation;
		if (situation == ItemIconExtend_UnableSelect.Situation.None)
		{
			itemIconExtend_UnableSelect.enabled = false;
			return;
		}
		itemIconExtend_UnableSelect.enabled = true;
		itemIconExtend_UnableSelect.Apply();
	}

	public void Extend_UnableSelect_Refresh()
	{
		// Re-applies the stored situation, e.g. after the item count changed, and always enables
		// the component.
		ItemIconExtend_UnableSelect itemIconExtend_UnableSelect = base.gameObject.GetComponent<ItemIconExtend_UnableSelect>();
		if (itemIconExtend_UnableSelect == null)
		{
			itemIconExtend_UnableSelect = base.gameObject.AddComponent<ItemIconExtend_UnableSelect>();
		}
		itemIconExtend_UnableSelect.enabled = true;
		itemIconExtend_UnableSelect.Apply();
	}

	public void Extend_SimpleItemInfo(bool by_long_push, bool window_destroy_when_closed)
	{
		// openByLongPush is read only in the component's Start, so it must be set before then to
		// choose the gesture; the two Extend_SimpleItemInfo methods differ only in the
		// confirm-button flag.
		ItemIconExtend_SimpleItemInfo itemIconExtend_SimpleItemInfo = base.gameObject.GetComponent<ItemIconExtend_SimpleItemInfo>();
		if (itemIconExtend_SimpleItemInfo == null)
		{
			itemIconExtend_SimpleItemInfo = base.gameObject.AddComponent<ItemIconExtend_SimpleItemInfo>();
		}
		itemIconExtend_SimpleItemInfo.openByLongPush = by_long_push;
		itemIconExtend_SimpleItemInfo.windowWithConfirmButton = true;
		itemIconExtend_SimpleItemInfo.windowDestroyWhenClose = window_destroy_when_closed;
	}

	public void Extend_SimpleItemInfoNoButton(bool by_long_push, bool window_destroy_when_closed)
	{
		ItemIconExtend_SimpleItemInfo itemIconExtend_SimpleItemInfo = base.gameObject.GetComponent<ItemIconExtend_SimpleItemInfo>();
		if (itemIconExtend_SimpleItemInfo == null)
		{
			itemIconExtend_SimpleItemInfo = base.gameObject.AddComponent<ItemIconExtend_SimpleItemInfo>();
		}
		itemIconExtend_SimpleItemInfo.openByLongPush = by_long_push;
		itemIconExtend_SimpleItemInfo.windowWithConfirmButton = false;
		itemIconExtend_SimpleItemInfo.windowDestroyWhenClose = window_destroy_when_closed;
	}

	public void SetCampaignDraw()
	{
		// Recolors the current count text, so it must be called after SetItem, which rewrites the
		// label.
		string text = this.m_btn_num.text;
		ColorCode.ApplyColor_String(ref text, ColorType.CampaignNo);
		this.m_btn_num.text = text;
	}

	public void SetFixedDropLabel(bool flag)
	{
		// The fixed-drop marker is optional on the prefab.
		if (this.m_fixed_drop_obj != null)
		{
			this.m_fixed_drop_obj.SetActive(flag);
		}
	}
}
