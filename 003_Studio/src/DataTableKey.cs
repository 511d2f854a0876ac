/// <summary>
/// Key of a master table row; every row's callers read its id as data.key.id.
/// </summary>
public struct DataTableKey
{
	public int id;
}
