// Stand-in for UnityEngine.Resources (Unity engine API): no asset data is here, so a load gives what Host has registered
// for the path (a prefab, or a text asset from the host's Resources folder), else a blank placeholder; it never fails.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Host.LoadAsset(path, null);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return Host.LoadAsset(path, systemTypeInstance);
		}


		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { m_done = true };
		}
	}
}
