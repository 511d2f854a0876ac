/// <summary>
/// Voice lines a hero can play, passed to HeroUtil.PlayHeroVoice; HeroInfoContent plays VOICE_1
/// when a hero is shown. NONE is -1, twenty numbered voices take 0 to 19, and situational voices
/// follow from 20.
/// </summary>
public enum HERO_VOICE_ID : int
{
    NONE = -1,
    VOICE_1 = 0,
    VOICE_2 = 1,
    VOICE_3 = 2,
    VOICE_4 = 3,
    VOICE_5 = 4,
    VOICE_6 = 5,
    VOICE_7 = 6,
    VOICE_8 = 7,
    VOICE_9 = 8,
    VOICE_10 = 9,
    VOICE_11 = 10,
    VOICE_12 = 11,
    VOICE_13 = 12,
    VOICE_14 = 13,
    VOICE_15 = 14,
    VOICE_16 = 15,
    VOICE_17 = 16,
    VOICE_18 = 17,
    VOICE_19 = 18,
    VOICE_20 = 19,
    NEW_COMMER = 20,
    BOARDING = 21,
    BATTLE_SHIP_START = 22,
    BATTLE_DAMAGE_SKILL = 23,
    BATTLE_SUPPORT_SKILL = 24,
    BATTLE_DEFEAT = 25,
    BATTLE_DEAD = 26,
    RESULT_LV_UP = 27,
    FAILURE = 28,
    ATTACK = 29,
    DAMAGE = 30,
}
