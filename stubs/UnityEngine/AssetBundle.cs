// Stand-in for UnityEngine.AssetBundle (Unity engine API): no bundle data can be read here, so a bundle is blank and
// its assets come from Host (a registered prefab, else a blank placeholder); a bundle built from one text file
// (x.json.unity3d) is that file's text as downloaded.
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
			if (Host.GuessType(System.IO.Path.GetFileNameWithoutExtension(this.name)) == typeof(TextAsset) && System.IO.File.Exists(this.name)) {
				return new TextAsset(System.IO.File.ReadAllText(this.name)) { name = name };
			}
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
