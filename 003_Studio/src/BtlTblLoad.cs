/// <summary>
/// Loads the battle's master tables (the "battle" table list of DataTableManager) the first time
/// a battle or the title's tutorial battle asks for them; they stay loaded afterwards.
/// </summary>
public class BtlTblLoad
{
	public const string TABLE_LIST = "battle";

	static BtlTblLoad s_instance;

	public static BtlTblLoad Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new BtlTblLoad();
				DataTableManager.Load(TABLE_LIST);
			}
			return s_instance;
		}
	}

	public bool IsLoading
	{
		get { return DataTableManager.IsLoading(); }
	}
}
