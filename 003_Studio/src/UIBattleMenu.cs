using UnityEngine;

public class UIBattleMenu : MonoBehaviour
{
}
