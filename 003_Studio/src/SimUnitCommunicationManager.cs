using System.Collections.Generic;

/// <summary>
/// The talk of the units in the home port: the random picks made for the battle's unit lines,
/// kept until the battle's result screen ends.
/// </summary>
public class SimUnitCommunicationManager
{
	public static List<int> m_rts_random = new List<int>();
}
