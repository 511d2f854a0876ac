using UnityEngine;

public class UIRoundStart : MonoBehaviour
{
}
