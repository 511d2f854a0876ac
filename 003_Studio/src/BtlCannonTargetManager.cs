using UnityEngine;

public class BtlCannonTargetManager : MonoBehaviour
{
}
