// Stand-in for NGUI's SpringPosition (NGUI widget kit): the files only check whether one is enabled.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
