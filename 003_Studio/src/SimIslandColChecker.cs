using UnityEngine;

public class SimIslandColChecker
{
}
