/*
 * Maps each Scene value to the settings for switching to it: the scene name, the asset type, and
 * flags for refreshing user data, stacking, a loading scene, fades and asset bundle use. Every
 * listed case uses SceneManager.Type.Object, and only compose passes Setup arguments. Scene values
 * without a case get null, so callers must check for it.
 */
using System.Collections.Generic;

public class ChangeSceneParam
{
	/// <summary>
	/// fadein, fadeout and assetbundle default to true. Leaving args out yields an empty array, not
	/// null.
	/// </summary>
	public ChangeSceneParam(string scene, SceneManager.Type type, bool user_data, bool stack, bool use_loading, bool fadein = true,
		bool fadeout = true, bool assetbundle = true, params KeyValuePair<string, object>[] args)
	{
		this.scene = scene;
		this.type = type;
		this.user_data = user_data;
		this.stack = stack;
		this.use_loading = use_loading;
		this.fadein = fadein;
		this.fadeout = fadeout;
		this.assetbundle = assetbundle;
		this.args = args;
	}
	public string scene;						// Scene
	public SceneManager.Type type;				// Assetの種類
	public bool user_data;						// データを更新するかどうか
	public bool stack;							// スタックするかどうか
	public bool use_loading;					// LoadingSceneを挟むかどうか
	public bool fadein = true;					// 暗転からはじまるか
	public bool fadeout = true;
	public bool assetbundle = true;				// Assetbundleを使うかどうか
	public KeyValuePair<string, object>[] args;	// SceneクラスのSetup()に渡す引数
}

public class SceneUtil
{
	public static ChangeSceneParam GetSceneChangeParam(Scene scene)
	{
		switch (scene) 
		{
		case Scene.compose:
			// Sets every optional flag explicitly so that ComposeAssets.GetPaths() can be passed
			// as the Setup arguments.
			return new ChangeSceneParam ("compose", SceneManager.Type.Object, false, true, false, true, true, true, ComposeAssets.GetPaths ());
		case Scene.expedition_map:
			return new ChangeSceneParam ("expedition_map", SceneManager.Type.Object, false, true, false);
		case Scene.event_map:
			return new ChangeSceneParam ("event_map", SceneManager.Type.Object, false, true, false);
		case Scene.gacha:
			return new ChangeSceneParam ("gacha", SceneManager.Type.Object, false, true, false);
		case Scene.map:
			// map and hard_map are the only scenes that insert the loading scene.
			return new ChangeSceneParam ("map", SceneManager.Type.Object, true, true, true);
		case Scene.second_map:
			return new ChangeSceneParam ("second_map", SceneManager.Type.Object, true, true, false);
		case Scene.second_hard_map:
			// The enum value second_hard_map maps to the scene name "hard_second_map", with the
			// words in a different order.
			return new ChangeSceneParam ("hard_second_map", SceneManager.Type.Object, true, true, false);
		case Scene.hard_map:
			return new ChangeSceneParam ("hard_map", SceneManager.Type.Object, true, true, true);
		case Scene.scout:
			return new ChangeSceneParam ("scout", SceneManager.Type.Object, false, true, false);
		case Scene.sim:
			return new ChangeSceneParam ("sim", SceneManager.Type.Object, true, true, false);
		case Scene.opening:
			// The only scene that is not stacked.
			return new ChangeSceneParam ("opening", SceneManager.Type.Object, false, false, false);
		case Scene.travel_map:
			return new ChangeSceneParam ("travel_map", SceneManager.Type.Object, true, true, false);
		case Scene.chest_map:
			return new ChangeSceneParam ("chest_map", SceneManager.Type.Object, true, true, false);
		case Scene.guild:
			return new ChangeSceneParam ("guild", SceneManager.Type.Object, false, true, false);
		case Scene.vortex_map:
			return new ChangeSceneParam ("vortex_map", SceneManager.Type.Object, true, true, false);
		case Scene.dockyard:
			return new ChangeSceneParam ("dockyard", SceneManager.Type.Object, false, true, false);
		}

		// Reached for any Scene value without a case above.
		return null;
	}
}
