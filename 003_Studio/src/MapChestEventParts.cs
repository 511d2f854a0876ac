using UnityEngine;

/// <summary>
/// Scene references for the chest-event gauge and the key icons, filled in from the inspector.
/// </summary>
public class MapChestEventParts : MonoBehaviour
{
    public GameObject chest_gauge_root;
    public UISprite m_tag_gauge;
    public UILabel m_tag_phase;
    public UILabel m_tag_progress;
    public GameObject m_gauge_effect;
    public UISprite[] m_keys;
    public GameObject m_key_base;
}
