/// <summary>
/// Holds a crew member's type, base visual id and up to three accessory table rows, filled by Set
/// from a user crew record or from explicit ids. Each nonzero skill id is looked up in the
/// CrewAccessoryData table by crew type and skill id. A zero id skips the lookup, so that slot
/// keeps whatever an earlier Set stored, or null on a fresh instance.
/// </summary>
public class CrewVisual
{
	private int crew_type;

	private int visual_id;

	private CrewAccessoryData accessory_1;

	private CrewAccessoryData accessory_2;

	private CrewAccessoryData accessory_3;

	public CrewAccessoryData Accessory_1
	{
		get
		{
			return accessory_1;
		}
	}

	public CrewAccessoryData Accessory_2
	{
		get
		{
			return accessory_2;
		}
	}

	public CrewAccessoryData Accessory_3
	{
		get
		{
			return accessory_3;
		}
	}

	public int BaseVisual
	{
		get
		{
			return visual_id;
		}
	}

	public int CrewType
	{
		get
		{
			return crew_type;
		}
	}

	public int CrewId { get; private set; }

	public void Set(SvUserCrewData user_data)
	{
		Set(user_data.crew_id, user_data.crew_id, user_data.skill1_id, user_data.skill2_id, user_data.skill3_id, user_data.visual_id);
	}

	public void Set(int crew_id, int crew_type, int skill_id_1, int skill_id_2, int skill_id_3, int visual_id)
	{
		CrewId = crew_id;
		this.crew_type = crew_type;
		if (skill_id_1 != 0)
		{
			accessory_1 = DataTableManager.GetData<CrewAccessoryData>(crew_type, skill_id_1);
		}
		if (skill_id_2 != 0)
		{
			accessory_2 = DataTableManager.GetData<CrewAccessoryData>(crew_type, skill_id_2);
		}
		if (skill_id_3 != 0)
		{
			accessory_3 = DataTableManager.GetData<CrewAccessoryData>(crew_type, skill_id_3);
		}
		this.visual_id = visual_id;
	}
}
