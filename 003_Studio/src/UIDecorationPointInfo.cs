using UnityEngine;

public class UIDecorationPointInfo : MonoBehaviour
{
}
