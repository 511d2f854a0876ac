/*
 * Declares empty Load, Init and Exec methods that do nothing when called.
 */
using UnityEngine;



public class SimPubUI : MonoBehaviour
{
    public void Load()
    {
    }

    public void Init()
    {
    }

    public void Exec()
    {
    }

}
