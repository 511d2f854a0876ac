using UnityEngine;

public class UIBtlTouchOperator : MonoBehaviour
{
}
