/*
 * Fills one row of the helper list: the friend's hero icon, name, level, a helper or friend label,
 * the selection background and the friend-point reward. SortieHelperWindow creates one row per
 * friend and passes in its click handler. A click on the hero icon is forwarded to that same
 * handler, so both clicks hand over this cell's GameObject, from which m_index is read.
 */
using UnityEngine;

public class SortieHelperCell : MonoBehaviour
{
    const string SPRITE_NAME_NORMAL = "icon_bg_02";
    const string SPRITE_NAME_SELECTED = "icon_bg_03";

    [SerializeField]
    protected Transform	  		m_icon_root		= null;
    [SerializeField]
    protected UILabel			m_name			= null;
    [SerializeField]
    protected UILabel			m_level			= null;
    [SerializeField]
    protected UIEventListener	m_button		= null;
    [SerializeField]
    protected UILabel			m_helper_or_friend = null;
    [SerializeField]
    protected UISprite			m_bg			= null;
    [SerializeField]
    protected UIButton			m_button_bg		= null;
    [SerializeField]
    protected GameObject 		m_point_root 	= null;
    [SerializeField]
    protected UICustomLabel 	m_gacha_point 	= null;
    
    [SerializeField]
    protected GameObject 	m_event_effect_base 	= null;
    [SerializeField]
    protected UICustomLabel 	m_event_effect_label 	= null;

	/// <summary>
	/// Public so the click handler can read which entry the row shows.
	/// </summary>
	public SvFriendProfileData m_friend;
    public int m_index;
	public void SetData( SvFriendProfileData friend , int index ,bool selected ,bool point_enable , UIEventListener.VoidDelegate clicked  )
    {
        m_friend = friend;
        m_index = index;
		
        HeroIcon icon = HeroIcon.Create();
        icon.SetFriendHero(friend, friend.hero_event_effect, 0f );
		icon.SetDepth(1);
		icon.Extend_TouchInfoFrame();
		icon.eventClicked=HeroIconClicked;

        GameObject icon_go = icon.gameObject;
        Transform icon_t = icon_go.transform;
        // The icon is placed under m_icon_root, with its position, rotation and scale reset so it
        // sits exactly at that anchor.
        icon_t.parent = m_icon_root;
        icon_t.localPosition = Vector3.zero;
        icon_t.localRotation = Quaternion.identity;
        icon_t.localScale = Vector3.one;

        m_name.text = friend.name;
        m_level.text = "Lv."+friend.level;
		
        // Status 0 shows the helper label; any other status shows the friend label.
        m_helper_or_friend.text = (friend.status == 0) ? Localization.Get("BTL_LBL_HELPER") : Localization.Get("BTL_LBL_FRIEND");;
		
        m_bg.spriteName = selected ? SPRITE_NAME_SELECTED : SPRITE_NAME_NORMAL;
        // The button's normal sprite copies the background, so the button's state changes return
        // to the selected or normal look.
        m_button_bg.normalSprite = m_bg.spriteName;
        // Added with +=, so each call to SetData adds one more subscription.
        m_button.onClick+=clicked;
		
        m_point_root.SetActive(point_enable);
        int relation_point;
        // Only status 3 gets the friend reward. Every other status, including 0, gets the helper
        // reward.
        if( friend.status == 3 )
        {
            relation_point = (int)BaseDataManager.GetDefineData(DefineDataType.FP_GET_FRIEND);
        }
        else
        {
            relation_point = (int)BaseDataManager.GetDefineData(DefineDataType.FP_GET_HELPER);
        }
        
        string tag = IconTagDef.Get_20(IconTagDef.FRIEND_POINT);
        // Tag and amount are joined with a space, for example the tag followed by " 10".
        m_gacha_point.SetTagText( tag + " " + relation_point);

        // The event effect display starts hidden.
        m_event_effect_base.SetActive(false);
    }
	void HeroIconClicked(IconBase icon){
		// Calls the row button's delegate with this cell's GameObject, so an icon click reaches
		// the same handler as a button click.
		m_button.onClick(this.gameObject);
	}
}
