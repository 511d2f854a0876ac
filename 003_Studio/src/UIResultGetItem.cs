using UnityEngine;

public class UIResultGetItem : MonoBehaviour
{
}
