using UnityEngine;

/// <summary>
/// The picture of a crew member: its base visual of its crew type, with the accessories of its
/// skills laid over it when asked.
/// </summary>
public static class CrewTexture
{
	public enum Size
	{
		S,
		M,
		L,
	}

	const string PATH = "Assets/Download/Textures/Crew/";

	public static string GetPath(int crew_type, int visual_id, Size size)
	{
		return PATH + size + "/crew_" + crew_type + "_" + visual_id + ".png";
	}

	public static string GetAccessoryPath(int crew_type, int sub_id, Size size)
	{
		return PATH + size + "/accessory_" + crew_type + "_" + sub_id + ".png";
	}

	/// <summary>Puts the crew's picture on the texture, and each accessory above it on a texture of its own.</summary>
	public static void AttachTo(UITexture texture, CrewVisual visual, Size size, bool with_accessory)
	{
		if (texture == null || visual == null)
		{
			return;
		}
		texture.mainTexture = ResourceLoader.Load(GetPath(visual.CrewType, visual.BaseVisual, size)) as Texture;
		if (!with_accessory)
		{
			return;
		}
		int depth = texture.depth;
		foreach (CrewAccessoryData accessory in new[] { visual.Accessory_1, visual.Accessory_2, visual.Accessory_3 })
		{
			if (accessory == null)
			{
				continue;
			}
			GameObject go = new GameObject("accessory");
			go.transform.parent = texture.transform;
			UITexture layer = go.AddComponent<UITexture>();
			layer.depth = ++depth;
			layer.mainTexture = ResourceLoader.Load(GetAccessoryPath(visual.CrewType, accessory.sub_id, size)) as Texture;
		}
	}
}
