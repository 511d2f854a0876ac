public enum HeroAwakeningTypeDef : int
{
    /// <summary>
    /// Unrecognize is -1, leaving 0 free for Normal.
    /// </summary>
    Unrecognize = -1,
    Normal = 0,
    AwakeningQuest = 1,
    /// <summary>
    /// The awakening effect plays after the quest; the normal art still shows, so it sorts with
    /// AwakeningQuest, below Awakening.
    /// </summary>
    AwakeningEffectDoing = 1,
    Awakening = 2,
}
