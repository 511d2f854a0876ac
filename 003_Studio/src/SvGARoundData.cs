using UnityEngine;

public class SvGARoundData
{
}
