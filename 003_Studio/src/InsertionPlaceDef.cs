/// <summary>
/// Places numbered from 1; 5, 6 and 9 have no name, and 0 names no place.
/// </summary>
public enum InsertionPlaceDef : int
{
    AGITO = 1,
    AFTER_PVP = 2,
    AFTER_GA = 3,
    AFTER_NORMAL_QUEST = 4,
    PUB = 7,
    AFTER_GACHA = 8,
    AFTER_AREA_CLEAR = 10,
    MAP_NORMAL = 11,
    MAP_EVENT = 12,
    MAP_TREASURE = 13,
    MAP_HARD = 14,
    GUILD = 15,
    MAP_VORTEX = 16,
}
