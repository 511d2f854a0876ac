/// <summary>
/// A data table key made of one id; two keys with the same id are equal.
/// </summary>
public class IdKey : IPrimaryKey
{
	public int id;

	public IdKey( int id_ )
	{
		id = id_;
	}

	public override bool Equals( object obj )
	{
		IdKey other = obj as IdKey;
		return other != null && other.id == id;
	}

	public override int GetHashCode()
	{
		return id;
	}
}
