using System.Collections.Generic;
using UnityEngine;

namespace Drama
{
	/// <summary>
	/// A drama read from its text asset (Resources/Drama/PATH), one line a step: a
	/// "tutorial PARAM" line is a Command.TutorialCommand, any other line is spoken text.
	/// </summary>
	public class DramaScript
	{
		private const string DRAMA_PATH = "Drama";

		public List<string> lines = new List<string>();

		/// <summary>
		/// The drama at path (e.g. "Tutorial/ingame/guild_00"), or null when there is none.
		/// </summary>
		public static DramaScript Load(string path)
		{
			TextAsset asset = Resources.Load(string.Format("{0}/{1}", DRAMA_PATH, path), typeof(TextAsset)) as TextAsset;
			if (asset == null || string.IsNullOrEmpty(asset.text))
			{
				return null;
			}
			DramaScript script = new DramaScript();
			foreach (string line in asset.text.Split('\n'))
			{
				if (line.Trim().Length > 0)
				{
					script.lines.Add(line.Trim());
				}
			}
			return script;
		}
	}
}
