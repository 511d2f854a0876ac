/// <summary>
/// The key of one record in a data table.
/// </summary>
public interface IPrimaryKey
{
}
