/// <summary>
/// Kinds of icon that IconBase.Create builds; ItemInfoWindow asks for Item (5).
/// </summary>
public enum IconType : int
{
    Hero = 0,
    Crew = 1,
    Ship = 2,
    SortieShip = 3,
    Obj = 4,
    Item = 5,
    ItemRtsResult = 6,
    ItemLoginBonus = 7,
}
