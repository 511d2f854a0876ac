using System.Collections;
using System.IO;
using UnityEngine;

public partial class AssetBundleData
{
	/// <summary>
	/// Data shipped in the streaming assets (tag tutorial_data) is listed in their own
	/// VersionAssetBundleFiles.txt; its versions count for each file not yet downloaded. The file is
	/// read through WWW, as streaming assets may sit inside the package. The sequence waits on
	/// this check, then ends.
	/// </summary>
	private IEnumerator CheckStreamingDataVersion()
	{
		m_Proc.Func = null;
		string path = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "VersionAssetBundleFiles.txt";
		WWW www = new WWW(path.Contains("://") ? path : "file://" + path);
		while (!www.isDone) {
			yield return null;
		}

		if (www.error == null) {
			using (StringReader sr = new StringReader(www.text)) {
				string line;
				while ((line = sr.ReadLine()) != null) {
					string[] ele = line.Split(':');
					if (ele.Length < 3 || ABD.FileMD5.ContainsKey(ele[0])) {
						continue;
					}
					ABD.FileMD5[ele[0]] = ele[1];
					int version = 0;
					int.TryParse(ele[2], out version);
					ABD.FileRevision[ele[0]] = version;
				}
			}
		}
		www.Dispose();

		CheckNextSequece(Complete);
	}
}
