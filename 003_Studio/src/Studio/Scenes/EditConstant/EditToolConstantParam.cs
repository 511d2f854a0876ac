/*
 * Two enums: message severity levels, and part kinds where MAX equals five.
 */
namespace Studio.Scenes.EditConstant
{
	public enum EditMsgType
	{
		Info,
		Warn,
		Error
	}

	public enum EditPartsType
	{
		FORMATION_PARTS,
		PLACEMENT_PARTS,
		INFO_HEADER_PARTS,
		INFO_BODY_PARTS,
		VICTORY_COND_PARTS,
		MAX
	}
}
