/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvShopProduct
{
	public int product_id;
	public int req_gem;
	public SvItemData item;
}
