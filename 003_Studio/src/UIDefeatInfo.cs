using UnityEngine;

public class UIDefeatInfo : MonoBehaviour
{
}
