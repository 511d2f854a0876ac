using UnityEngine;

/// <summary>
/// The skill description panel of the battle UI (set on the BattleUIRoot prefab; BtlUI keeps it).
/// </summary>
public class UISkillInfo : MonoBehaviour
{
}
