using Xunit;

namespace Studio.Tests
{
	/// <summary>The master data tables that DataTableManager reads.</summary>
	public class Part03MasterDataTests
	{
		[Fact]
		public void ShipTableIsReadFromItsTextAndAMissingAssetGivesNoRow()
		{
			var table = DataTableManager.ReadTable(typeof(ClShipData),
				"[{\"key\":{\"id\":7},\"ship_type\":2,\"category_icon_name\":\"icon_big\",\"ship_caption_uid\":120}]");
			var ship = (ClShipData)table[new IdKey(7)];
			Assert.Equal("icon_big", ship.category_icon_name);
			Assert.Equal((BTL_SHIP_TYPE)2, ship.ship_type);
			Assert.Equal(120, ship.ship_caption_uid);

			// the table asset (the example's Resources, or a blank placeholder) holds no ship 7
			Assert.Null(DataTableManager.GetData<ClShipData>(7));
		}
	}
}
