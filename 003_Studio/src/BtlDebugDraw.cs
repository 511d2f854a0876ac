using UnityEngine;

/// <summary>
/// The battle's debug drawing (target lines, move paths), set on the battle scene; nothing is
/// drawn in a release build.
/// </summary>
public class BtlDebugDraw : MonoBehaviour
{
}
