// Stand-in for NGUI's UIEventTrigger (NGUI widget kit): the files only hold a reference to one.
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
}
