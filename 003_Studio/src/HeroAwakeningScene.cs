using UnityEngine;

public class HeroAwakeningScene
{
}
