/*
 * Shared base for gacha content panels that show packs with three buttons: a single button, a bulk
 * button and a ticket button used when only one choice is shown. Setup stores the owning page and
 * the executor. Subclasses add and apply packs and update content through the abstract members,
 * build banners with CreateBanner and label the buttons with the SetButton methods. A confirmed
 * purchase dialog calls DoGacha, which hands the pack and count to the executor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GachaContentBase : MonoBehaviour
{
	protected GachaExecutor executor;

	protected GachaPageBase owner;

	/// <summary>
	/// Packs for this content; the base class only exposes the list through GachaPack.
	/// </summary>
	private List<SvGachaPack> gacha_pack = new List<SvGachaPack>();

	public GachaContentBase.GachaButton m_button_1;

	public GachaContentBase.GachaButton m_button_10;

	public GachaContentBase.GachaButton m_button_ticket;

	protected GachaContentBase()
	{
	}

	public abstract GachaTypeDef GachaContentType
	{
		get;
	}

	public List<SvGachaPack> GachaPack
	{
		get
		{
			return this.gacha_pack;
		}
	}

	public abstract void AddGachaPack(SvGachaPack pack);

	public abstract void ApplyGachaPack();

	public abstract void UpdateContent();

	/// <summary>
	/// Does nothing when Setup has not supplied an executor.
	/// </summary>
	protected void DoGacha(SvGachaPack pack, int count)
	{
		if (this.executor != null)
		{
			this.executor.DoGacha(pack, count);
		}
	}

	public void Setup(GachaPageBase owner, GachaExecutor exec)
	{
		this.owner = owner;
		this.executor = exec;
	}

	protected GachaBanner CreateBanner(SvGachaPack pack, Transform banner_parent)
	{
		UnityEngine.Object prefab = null;
		// banner_type selects the prefab; None or any unlisted value leaves it null, and the
		// method returns null.
		switch ((GachaBannerDef)pack.banner.banner_type)
		{
			case GachaBannerDef.Slide:
			{
				prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/gacha_stepup_banner.prefab");
				break;
			}
			case GachaBannerDef.HeroPickup:
			{
				prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/gacha_rare_banner.prefab");
				break;
			}
			case GachaBannerDef.Single:
			{
				prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/gacha_single_banner.prefab");
				break;
			}
			case GachaBannerDef.Narrow:
			{
				prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/gacha_free_banner.prefab");
				break;
			}
			case GachaBannerDef.None:
			{
				break;
			}
		}
		if (prefab != null)
		{
			GameObject bannerObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
			bannerObject.transform.parent = banner_parent;
			// gacha_type 3 shrinks the banner to 0.6 of its size; every other type keeps unit
			// scale.
			bannerObject.transform.localScale = (pack.gacha_type != 3 ? Vector3.one : Vector3.one * 0.6f);
			bannerObject.transform.localPosition = Vector3.zero;
			// Only lineups flagged is_pickup == 1 go to the banner, in lineup order.
			List<SvGachaLineup> pickupList = new List<SvGachaLineup>();
			foreach (SvGachaLineup lineup in pack.lineup_list)
			{
				if (lineup.is_pickup == 1)
				{
					pickupList.Add(lineup);
				}
			}
			GachaBanner banner = bannerObject.GetComponent<GachaBanner>();
			banner.Init(pack.banner, pickupList.ToArray());
			return banner;
		}
		return null;
	}

	protected void CreateConfirmDialog(SvGachaPack pack, int count, bool is_box)
	{
		// Reads executor directly, so Setup must have run first. No dialog opens while a gacha is
		// executing or when GachaUtil.CanGacha rejects the pack and count.
		if (!this.executor.IsExecuting)
		{
			if (GachaUtil.CanGacha(pack, count))
			{
				DialogBase.SetContextFormatStrings(new string[] { pack.name, count.ToString() });
				SvGachaState primaryStateBetweenG1G2 = GachaUtil.GetPrimaryState_BetweenG1G2(pack);
				// Total cost is the unit price times count, e.g. a price of 300 for 10 draws shows
				// 3000 next to the primary state's item icon on the accept button.
				int price = GachaUtil.GetPrice(pack) * count;
				DialogBase.SetButtonAcceptFormatString(new string[] { IconTagDef.Get_32(primaryStateBetweenG1G2.item_category, primaryStateBetweenG1G2.item_id), SimFunc.GetResourcesStr(price) });
				int num = 0;
				// The dialog row depends on whether this is a box gacha and on direction_type.
				// Non-box uses 13 when direction_type is 1 and 14 otherwise; box uses 21 and 22
				// the same way.
				if (!is_box)
				{
					num = (pack.direction_type == 1 ? 13 : 14);
				}
				else if (pack.direction_type != 1)
				{
					num = 22;
				}
				else
				{
					num = 21;
				}
				UIDialogData data = DataTableManager.GetData<UIDialogData>(num);
				data.alignment = NGUIText.Alignment.Center;
				// Only YES starts the draw, with the same pack and count the dialog was built for.
				DialogMessage.Open(data, null, (WindowResponse.Reply rep) => {
					if (rep == WindowResponse.Reply.YES)
					{
						this.DoGacha(pack, count);
					}
				}, true, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
			}
		}
	}

	protected bool IsBothButtonMatome(SvGachaPack pack_1, SvGachaPack pack_2)
	{
		if (pack_1 == null || pack_2 == null)
		{
			return false;
		}
		return GachaUtil.IsMatomeGacha(pack_1) && GachaUtil.IsMatomeGacha(pack_2);
	}

	/// <summary>
	/// A bulk count of 0 or 1 shows just the ticket button with single_text. Any other count shows
	/// both buttons, with the bulk button priced at price times count, e.g. 5 at 100 reads 500.
	/// </summary>
	protected virtual void SetMatomeGachaButton(SvGachaPack gacha_pack, string single_text)
	{
		int matomeNum = GachaUtil.GetMatomeNum(gacha_pack);
		string str = Localization.Get("GACHA_NUM");
		if (matomeNum == 0)
		{
			this.m_button_ticket.SetActive(true);
			this.m_button_1.SetActive(false);
			this.m_button_10.SetActive(false);
			this.m_button_ticket.SetName(single_text);
		}
		else if (matomeNum != 1)
		{
			this.m_button_ticket.SetActive(false);
			this.m_button_1.SetActive(true);
			this.m_button_10.SetActive(true);
			this.m_button_1.SetName(single_text);
			this.m_button_10.SetName(string.Format(str, matomeNum) + IconTagDef.Get_32(gacha_pack.state_1.item_category, gacha_pack.state_1.item_id) + SimFunc.GetResourcesStr(GachaUtil.GetPrice(gacha_pack) * matomeNum));
		}
		else
		{
			this.m_button_ticket.SetActive(true);
			this.m_button_1.SetActive(false);
			this.m_button_10.SetActive(false);
			this.m_button_ticket.SetName(single_text);
		}
	}

	protected virtual void SetButton(SvGachaPack pack_1, SvGachaPack pack_2)
	{
		bool mEmptyType = GachaUtil.IsMatomeGacha(pack_1);
		SvGachaState primaryStateBetweenG1G2 = GachaUtil.GetPrimaryState_BetweenG1G2(pack_1);
		// True only when GetPlayableNumPerResource for the primary state is above 0 and its
		// point_type is 5.
		bool playableNumPerResource = (GachaUtil.GetPlayableNumPerResource(primaryStateBetweenG1G2) <= 0 ? false : primaryStateBetweenG1G2.point_type == 5);
		// The ticket button alone is used in that case, or for a non-bulk pack with no second
		// pack. Otherwise both buttons show, though SetMatomeGachaButton may change that again.
		bool flag = (playableNumPerResource ? true : (mEmptyType ? false : pack_2 == null));
		this.m_button_ticket.SetActive(flag);
		this.m_button_1.SetActive(!flag);
		this.m_button_10.SetActive(!flag);
		string str = Localization.Get("GACHA_NUM");
		string str1 = string.Format(str, pack_1.num) + IconTagDef.Get_32(primaryStateBetweenG1G2.item_category, primaryStateBetweenG1G2.item_id) + SimFunc.GetResourcesStr(primaryStateBetweenG1G2.discounted_point);
		if (playableNumPerResource)
		{
			if (!mEmptyType)
			{
				this.m_button_ticket.SetName(str1);
			}
			else
			{
				this.SetMatomeGachaButton(pack_1, str1);
			}
		}
		else if (!mEmptyType)
		{
			if (pack_2 == null)
			{
				this.m_button_ticket.SetName(str1);
			}
			else
			{
				this.m_button_1.SetName(str1);
				SvGachaState svGachaState = GachaUtil.GetPrimaryState_BetweenG1G2(pack_2);
				int num = pack_2.num;
				int num1 = svGachaState.discounted_point;
				// A second pack whose state_2 point_type is 4 is priced by its bulk count, e.g.
				// count 10 at 50 gives 500, instead of pack_2.num at one discounted_point.
				if (pack_2.state_2.point_type == 4)
				{
					num = GachaUtil.GetMatomeNum(pack_2);
					num1 = num * svGachaState.discounted_point;
				}
				string str2 = string.Format(str, num) + IconTagDef.Get_32(svGachaState.item_category, svGachaState.item_id) + SimFunc.GetResourcesStr(num1);
				this.m_button_10.SetName(str2);
			}
		}
		else
		{
			this.SetMatomeGachaButton(pack_1, str1);
		}
	}

	protected virtual void SetButton_BothMatome(SvGachaPack pack_1, SvGachaPack pack_2)
	{
		this.m_button_ticket.SetActive(false);
		this.m_button_1.SetActive(true);
		this.m_button_10.SetActive(true);
		string str = Localization.Get("GACHA_NUM");
		// Max raises each bulk count to at least 1, so a count of 0 still shows one draw at the
		// unit price.
		int matomeNum = Mathf.Max(1, GachaUtil.GetMatomeNum(pack_1));
		this.m_button_1.SetName(string.Format(str, matomeNum) + IconTagDef.Get_32(pack_1.state_1.item_category, pack_1.state_1.item_id) + SimFunc.GetResourcesStr(GachaUtil.GetPrice(pack_1) * matomeNum));
		int matomeNum1 = Mathf.Max(1, GachaUtil.GetMatomeNum(pack_2));
		this.m_button_10.SetName(string.Format(str, matomeNum1) + IconTagDef.Get_32(pack_2.state_1.item_category, pack_2.state_1.item_id) + SimFunc.GetResourcesStr(GachaUtil.GetPrice(pack_2) * matomeNum1));
	}

	[Serializable]
	public class GachaButton
	{
		public UIEventListener m_button;

		public UICustomLabel m_label;

		public GameObject m_sale_badge;

		public UICustomLabel m_sale_label;

		private SvGachaState m_state;

		public GachaButton()
		{
		}

		public void Init(UIEventListener.VoidDelegate del)
		{
			this.m_button.onClick = del;
		}

		private bool IsSale()
		{
			return false;
		}

		public void SetActive(bool active)
		{
			// The object is toggled only on a real change. Deactivating always hides the sale
			// badge when one is assigned.
			if (this.m_button.gameObject.activeSelf != active)
			{
				this.m_button.gameObject.SetActive(active);
				if (this.IsSale())
				{
					this.m_sale_badge.SetActive(active);
				}
			}
			if (!active && this.m_sale_badge != null)
			{
				this.m_sale_badge.SetActive(false);
			}
		}

		public void SetEnable(bool enable)
		{
			// Inactive buttons keep their enabled state; every UIButton on the object is switched
			// together.
			if (this.m_button.gameObject.activeSelf)
			{
				foreach (UIButton component in this.m_button.GetComponents<UIButton>())
				{
					component.isEnabled = enable;
				}
			}
		}

		public void SetName(string text)
		{
			this.m_label.Clear();
			this.m_label.SetTagText(text);
		}

		public void SetState(SvGachaPack btn_state)
		{
			// Stores the pack's state_1. While IsSale reports no sale, an assigned badge is
			// hidden.
			this.m_state = btn_state.state_1;
			if (this.IsSale())
			{
				string str = string.Empty;
				switch (this.m_state.point_type)
				{
					case 2:
					{
						str = string.Concat(str, IconTagDef.Get_20(26, 0));
						break;
					}
					case 3:
					{
						str = string.Concat(str, IconTagDef.Get_20(3, 0));
						break;
					}
					case 5:
					{
						str = string.Concat(str, IconTagDef.Get_20(this.m_state.item_category, this.m_state.item_id));
						break;
					}
				}
				string str1 = string.Concat(new object[] { str, this.m_state.point - this.m_state.discounted_point, "\nOFF" });
				if (this.m_sale_label.isActiveAndEnabled)
				{
					this.m_sale_label.SetTagText(str1);
				}
				this.m_sale_badge.SetActive(true);
			}
			else if (this.m_sale_badge != null)
			{
				this.m_sale_badge.SetActive(false);
			}
		}
	}
}
