using System;

/// <summary>
/// Memory of the device.
/// </summary>
public static class Memory
{
	/// <summary>
	/// Total memory of the device in kilobytes.
	/// </summary>
	public static long TotalMemory()
	{
		return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1024;
	}
}
