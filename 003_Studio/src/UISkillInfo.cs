using UnityEngine;

public class UISkillInfo : MonoBehaviour
{
}
