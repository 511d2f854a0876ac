/*
 * Shows the fighting power of the battle player picked in the Inspector, read once in Init into a
 * localized label; Exec does nothing.
 */
using UnityEngine;

public class UIFightingPower : BtlUIComponent
{
    [SerializeField]
    private PLAYER_TYPE m_player_type;
    [SerializeField]
    private UILabel m_fighting_power;

    public override void Init()
    {
        var power = BtlMain.GetBtlMain().GetBtlPlayer(m_player_type).GetFightingPower();
        m_fighting_power.text = string.Format(Localization.Get("BTL_LBL_FIGHTING_POWER"), power);
    }

    public override void Exec() { }

    public void SetActive(bool is_active)
    { 
        gameObject.SetActive(is_active);
    }
}
