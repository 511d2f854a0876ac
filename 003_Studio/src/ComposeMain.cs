using UnityEngine;
using Compose;

/// <summary>
/// The main of the compose scene: one page a step (ComposeSeqence order, the top page first);
/// ChangeSeq shows the page of the step, hides the others and hands the page the step control.
/// </summary>
public class ComposeMain : MonoBehaviour, IComposeSequenceManager
{
	[SerializeField] private ComposeTop m_top;
	[SerializeField] private GameObject[] m_pages;

	public ComposeTop Top
	{
		get { return m_top; }
	}

	void Start()
	{
		var bar_top = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab", null, "bar_top" ).GetComponent<FullWindow>();
		bar_top.BgVisible = false;
		bar_top.CloseButtonDelegate = OnClicked_BackScene;
		ChangeSeq(ComposeSeqence.TOP);
	}

	void OnClicked_BackScene(GameObject btn)
	{
		SceneManager.BackScene();
	}

	public void ChangeSeq(ComposeSeqence seq)
	{
		IComposeComponent begun = null;
		for (int i = 0; i < m_pages.Length; i++)
		{
			if (m_pages[i] == null)
			{
				continue;
			}
			m_pages[i].SetActive(i == (int)seq);
			if (i == (int)seq)
			{
				begun = m_pages[i].GetComponent(typeof(IComposeComponent)) as IComposeComponent;
			}
		}
		if (seq == ComposeSeqence.TOP && begun == null)
		{
			begun = m_top;
		}
		if (begun != null)
		{
			begun.OnBeginScene(this);
		}
	}
}
