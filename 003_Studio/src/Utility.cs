/// <summary>
/// Takes a string path and returns a string.
/// </summary>
public delegate string PathFromGUIDDelegate(string path);

/// <summary>
/// Small helpers on GameObjects and strings shared by the scenes.
/// </summary>
public class Utility
{
	/// <summary>
	/// Finds the object of that name among the children of parent, at any depth.
	/// </summary>
	public static UnityEngine.GameObject FindGameObject(UnityEngine.GameObject parent, string name)
	{
		if (parent == null) {
			return null;
		}
		foreach (UnityEngine.Transform t in parent.GetComponentsInChildren<UnityEngine.Transform>(true)) {
			if (t.gameObject != parent && t.name == name) {
				return t.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts the object and its children (inactive ones only when include_inactive) on the layer.
	/// </summary>
	public static void SetLayerRecursively(UnityEngine.GameObject go, int layer, bool include_inactive)
	{
		if (go == null) {
			return;
		}
		foreach (UnityEngine.Transform t in go.GetComponentsInChildren<UnityEngine.Transform>(include_inactive)) {
			t.gameObject.layer = layer;
		}
	}

	/// <summary>
	/// MD5 of the UTF-8 text as 32 lowercase hex characters.
	/// </summary>
	public static string GetMD5String(string text)
	{
		using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
			byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (byte b in hash) {
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
