using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// The battle part. Only the definitions compile so far (the battle core waits for BtlObject,
	/// BtlPlayer, Ship, the master data ...), so these check the rules that the damage computation
	/// rests on: BtlObject fills PassiveParam's per-target slots by PASSIVE_TYPE order, BtlFunc
	/// reads them back by PASSIVE_INDEX_DAMAGE, and the status counts are indexed by STATUS_CHANGE_TYPE.
	/// </summary>
	public class Part04BattleTests
	{
		[Fact]
		public void PassiveDamageSlotsAreReadWhereBtlObjectWritesThem()
		{
			// BtlObject.SetPassiveParam: damage_rate[(int)passive_type - 25], damage_cut_rate[(int)passive_type - 49].
			Assert.Equal(25, (int)PASSIVE_TYPE.DAMAGE_SHIP);
			Assert.Equal(49, (int)PASSIVE_TYPE.DAMAGE_CUT_SHIP);
			int Slot(PASSIVE_TYPE t) => (int)t - (int)PASSIVE_TYPE.DAMAGE_SHIP;
			int CutSlot(PASSIVE_TYPE t) => (int)t - (int)PASSIVE_TYPE.DAMAGE_CUT_SHIP;

			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SHIP), (int)PASSIVE_INDEX_DAMAGE.SHIP_MIKATA);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_CHARA), (int)PASSIVE_INDEX_DAMAGE.CHARA_MIKATA);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_MONSTER), (int)PASSIVE_INDEX_DAMAGE.MONSTER_TEKI);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SHIP_FRIGATE), (int)PASSIVE_INDEX_DAMAGE.SHIP_FRIGATE);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SWORD), (int)PASSIVE_INDEX_DAMAGE.SWORD);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SUPPORT), (int)PASSIVE_INDEX_DAMAGE.SUPPORT);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_SKILL_DAMAGE), (int)PASSIVE_INDEX_DAMAGE.ACTIVE_SKILL);
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_NOT_SKILL_DAMAGE), (int)PASSIVE_INDEX_DAMAGE.UNIT_ATTACK);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_RAM), (int)PASSIVE_INDEX_DAMAGE_CUT.RAM);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_NOT_FLY_OBJECT), (int)PASSIVE_INDEX_DAMAGE_CUT.NOT_FLY_OBJECT);
			// The "_NOT" cuts write slots 11 to 20 by hand: sword to cannoneer.
			Assert.Equal(11, (int)PASSIVE_INDEX_DAMAGE.SWORD);
			Assert.Equal(20, (int)PASSIVE_INDEX_DAMAGE.CANNONEER);
			// Every slot that is written fits the arrays PassiveParam.Init makes.
			Assert.Equal(Slot(PASSIVE_TYPE.DAMAGE_NOT_SKILL_DAMAGE) + 1, (int)PASSIVE_INDEX_DAMAGE.NUM);
			Assert.Equal(CutSlot(PASSIVE_TYPE.DAMAGE_CUT_NOT_SKILL_DAMAGE) + 1, (int)PASSIVE_INDEX_DAMAGE.NUM);
		}

		[Fact]
		public void StatusCountsAndRatesShareTheStatusChangeIndex()
		{
			// BtlObject: m_st_change_count[(int)st_data.st_type] = val; BtlFunc reads the barrier count back.
			Assert.Equal((int)STATUS_CHANGE_TYPE.BARRIER, (int)PASSIVE_INDEX_STCHANGE_COUNT.BARRIER);
			// BtlFunc's private ST_RATE_* slots: DAMAGE_SHIP_MIKATA 30, CUT_SHIP_MIKATA 50, DAMAGE_PIERCE 89.
			Assert.Equal(30, (int)STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP);
			Assert.Equal(50, (int)STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP);
			Assert.Equal(89, (int)STATUS_CHANGE_TYPE.PIERCE_DAMAGE_UP);
		}
	}
}
