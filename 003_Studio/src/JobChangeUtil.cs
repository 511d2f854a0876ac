/// <summary>
/// Reports whether a category is the job change category, 35.
/// </summary>
public class JobChangeUtil
{
	public static bool IsJobChangeItem(int item_category)
	{
		switch (item_category)
		{
		case 35:
			return true;
		default:
			return false;
		}
	}
}
