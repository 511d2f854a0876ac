using UnityEngine;

public class MastNodeConst
{
}
