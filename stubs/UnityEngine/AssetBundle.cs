// Stand-in for UnityEngine.AssetBundle (Unity engine API): no bundle data can be read here, so a bundle is blank and
// its assets come from Host (a registered prefab, else a blank placeholder).
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path)
		{
			return new AssetBundle { name = path };
		}

		public Object LoadAsset(string name)
		{
			return Host.LoadAsset(name, null);
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return Host.LoadAsset(name, typeof(T)) as T;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}
}
