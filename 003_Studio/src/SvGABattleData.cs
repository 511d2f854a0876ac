/// <summary>Server data that a reply carries; no code reads its fields yet.</summary>
public class SvGABattleData
{
}
