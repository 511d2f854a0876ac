using System.Collections.Generic;

/// <summary>
/// The asset bundle files that the compose (training) scene loads before it starts: the keys are
/// the paths (AssetBundleManager.LoadCompose reads only the keys).
/// </summary>
public class ComposeAssets
{
	// ComposeTop's background.
	private static readonly string[] PATHS = {
		"Assets/Download/Textures/Drama/Bg/bg_42.png",
	};

	public static KeyValuePair<string, object>[] GetPaths()
	{
		var paths = new KeyValuePair<string, object>[PATHS.Length];
		for (int i = 0; i < PATHS.Length; i++) {
			paths[i] = new KeyValuePair<string, object>(PATHS[i], null);
		}
		return paths;
	}
}
