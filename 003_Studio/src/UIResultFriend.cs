using UnityEngine;

public class UIResultFriend : MonoBehaviour
{
}
