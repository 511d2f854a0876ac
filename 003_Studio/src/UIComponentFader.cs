using UnityEngine;

public class UIComponentFader : MonoBehaviour
{
}
