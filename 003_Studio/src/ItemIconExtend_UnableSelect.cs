/*
 * Puts an ItemIcon into an unselectable state for the reasons in its Situation flags: Apply takes
 * the first flag that applies, disables the button or greys its color, and writes a localized
 * reason into the state label. The component stays enabled only while one of the reasons applies.
 */
using System;
using UnityEngine;

/// <summary>
/// アイテムアイコンの選択不可拡張
/// </summary>
[RequireComponent(typeof(ItemIcon))]
public class ItemIconExtend_UnableSelect : IconExtend_UnableSelect
{
        /// <summary>
        /// Bit flags, so several reasons can be combined in one value.
        /// </summary>
        [Flags]
        public enum Situation
        {
                None = 0,
                ComposeConsumeSelect = 0x01,			// 合成時の素材選択　0個以下の場合は選択不可
                CantCompose = 0x02,				// 合成不能
                ComposeNoMoreMaterial = 0x04,			// もう必要はないです
                ComposeMonkeyLadyRarityLow = 0x08,		// ザルが弱い
                GachaBoxLeftZero = 0x10,			// ガチャボックス(アイテム交換所) 交換可能個数が0
        }

        public Situation situation;

        // このコンポーネント初期化時に呼んでください
        public override void Apply()
        {
                bool enabled = false;
                // Splits situation into its single set flags; the loop stops at the first one that
                // applies, so any later flags are ignored.
                Situation[] tmp = BitEnumExtension.BitEnum.ToEnumArray<Situation>(situation);
                foreach (Situation s in tmp)
                {
                        if (s == Situation.ComposeNoMoreMaterial)
                        {
                                DisableButton();
                                target.m_state_label.text = Localization.Get("ICON_NOMORE_MATERIAL");
                                enabled = true;
                                break;
                        }
                        else if (s == Situation.ComposeConsumeSelect)
                        {
                                // Applies only when the server count is 0; otherwise the loop
                                // moves on, e.g. ComposeConsumeSelect | CantCompose with a count
                                // of 3 ends as cant-compose.
                                if (((ItemIcon)target).SvData.num == 0)
                                {
                                        DisableButton();
                                        target.m_state_label.text = Localization.Get("ITEM_ICON_NO_ITEM");
                                        enabled = true;
                                        break;
                                }
                        }
                        else if (s == Situation.CantCompose)
                        {
                                DisableButton();
                                target.m_state_label.text = Localization.Get("ITEM_ICON_CANT_COMPOSE");
                                enabled = true;
                                break;
                        }
                        else if (s == Situation.ComposeMonkeyLadyRarityLow)
                        {
                                DisableButton();
                                target.m_state_label.text = Localization.Get("ICON_MONKY_LADY_LOWER");
                                enabled = true;
                                break;
                        }
                        else if (s == Situation.GachaBoxLeftZero)
                        {
                                // The only case that calls DisableColor instead of DisableButton
                                // and also makes the state label visible here.
                                DisableColor();
                                target.m_state_label.text = Localization.Get("GACHA_BOX_LEFT_ZERO");
                                target.m_state_label.gameObject.SetActive(true);
                                enabled = true;
                                break;
                        }
                }

                // With no applicable flag, e.g. consume-select with items left, the component
                // disables itself.
                this.enabled = enabled;
        }
}
