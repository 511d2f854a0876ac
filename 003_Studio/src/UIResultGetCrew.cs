using UnityEngine;

public class UIResultGetCrew : MonoBehaviour
{
}
