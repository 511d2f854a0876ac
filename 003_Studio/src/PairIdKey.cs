/// <summary>
/// A data table key made of two ids (an id and its level, a set and its kind ...); two keys with
/// the same ids are equal. instance is one shared key for look-ups, never stored.
/// </summary>
public class PairIdKey : IPrimaryKey
{
	public static PairIdKey instance = new PairIdKey( 0, 0 );

	public int id_1;
	public int id_2;

	public PairIdKey( int id1, int id2 )
	{
		id_1 = id1;
		id_2 = id2;
	}

	public override bool Equals( object obj )
	{
		PairIdKey other = obj as PairIdKey;
		return other != null && other.id_1 == id_1 && other.id_2 == id_2;
	}

	public override int GetHashCode()
	{
		return id_1 * 31 + id_2;
	}
}
