using UnityEngine;

public class YureManager : MonoBehaviour
{
}
