/// <summary>
/// Fixed values the quest rules compare with: no guild (guild id 0) and the first hub of an area.
/// </summary>
public enum VALUE
{
	FREE = 0,
	HUB_1 = 1,
}
