/// <summary>
/// The TutorialDownload phase of the intro tutorial: it reads the file list (a new player's boot
/// has not), downloads the data tagged for the tutorial (tutorial_data: the opening's too), loads
/// the "tutorial" category (the sample user data of the phases that follow) and plays its drama
/// once that is done; a command in the drama is warned about and counts as done at once.
/// </summary>
public class TutorialTutorialDownload : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/tutorialdownload"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.TutorialDownload; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	bool m_list_read = false;

	public override void Begin(System.Action callbackDone)
	{
		base.Begin(callbackDone);
		AssetBundleData.Instance.Clear();
		AssetBundleData.Instance.StartSequence(OnFileListRead, OnFileListError);
	}

	void OnFileListRead()
	{
		AssetBundleDownload.Instance.AddDownloadTag("tutorial_data");
		AssetBundleManager.Load("tutorial", null);
		AssetBundleManager.LoadStorageOrDownloadStart();
		m_list_read = true;
	}

	void OnFileListError(System.Exception exception)
	{
		UnityEngine.Debug.LogError("[Tutorial] the file list could not be read: " + exception.Message);
	}

	public override void Update()
	{
		if (!m_list_read || AssetBundleDownload.Instance.IsDownload || AssetBundleLoad.Instance.IsLoad)
		{
			return;
		}
		base.Update();
	}

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
