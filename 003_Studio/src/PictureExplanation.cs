/*
 * Shows a pageable dialog of explanation pictures loaded from asset bundles, and reports when the
 * player closes it. SetPictures turns each name into a full asset path and starts a coroutine that
 * waits for AssetBundleManager to finish loading. Apply then fills one UITexture per picture in
 * the grid. Arrow clicks and drag-centering both go through SendPage and SetButtonsActive, which
 * keep m_currentIndex matched to the centered page through m_indices. Closing raises eventClosed
 * and then destroys the UI object, and OnDestroy pops it from StaticManager and unloads the files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PictureExplanation : MonoBehaviour
{
	/// <summary>
	/// Raised from OnClick_Ok right before Destroy is requested, so it is the notice that the
	/// dialog was closed.
	/// </summary>
	public event Action eventClosed;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UICenterOnChild centering;

	[SerializeField]
	private UITexture original;

	[SerializeField]
	private UIEventListener left;

	[SerializeField]
	private UIEventListener right;

	[SerializeField]
	private UIEventListener ok;

	[SerializeField]
	private BoxCollider tapDetector;

	[SerializeField]
	private BoxCollider gotItDetector;

    /// <summary>
    /// Full asset paths of the current pictures, kept so Unload can release the same files that
    /// were loaded; null until SetPictures runs.
    /// </summary>
    private string[] m_pict_paths;

	/// <summary>
	/// Maps a page GameObject's instance ID to its page position, so the object reported by the
	/// centering component can be turned back into an index.
	/// </summary>
	private Dictionary<int, int> m_indices = new Dictionary<int, int>();
	private List<UITexture> m_ui_textures = new List<UITexture>();
	/// <summary>
	/// Index of the page shown; SendPage clamps it and SetButtonsActive overwrites it from the
	/// centered object.
	/// </summary>
	private int m_currentIndex;
	private FocusCircle m_focus;
	private PointingArrow m_arrow;

	private void Awake()
	{
		left.onClick = OnClick_Paging;
		right.onClick = OnClick_Paging;
		ok.onClick = OnClick_Ok;
		// Pages changed by dragging arrive through OnPageSend, which reuses SendPage without
		// centering again.
		centering.onPageSend = OnPageSend;

		scrollView.restrictWithinPanel = true;
		scrollView.disableDragIfFits = true;

		// FullTextureモードのTextureがビューポートいっぱいになるように設定
		grid.cellWidth = Screen.width;
	}

    void OnDestroy()
    {
        StaticManager.Pop(gameObject);
        Unload();
    }

	/// <summary>
	/// Names are given relative to the explanation texture folder; the array is rewritten in place,
	/// so the caller's own array ends up holding the full paths.
	/// </summary>
	public void SetPictures(params string[] paths)
	{
        if (m_pict_paths != null) { Unload(); m_ui_textures.Clear(); m_indices.Clear(); }
        for (int i = 0; i < paths.Length; ++i)
        {
            paths[i] = "Assets/Download/Textures/Explain/EN/" + paths[i];
        }

        m_pict_paths = paths;
        StartCoroutine(this.WaitForLoad(paths));
	}

    private void Unload()
    {
        if (m_pict_paths != null) { AssetBundleManager.UnloadFile(m_pict_paths); }
    }

	private IEnumerator WaitForLoad(string[] paths)
	{
		AssetBundleManager.LoadFile(paths, false);
		// Checks once per frame until the manager reports IsDone, and only then builds the pages.
		while (!AssetBundleManager.IsDone) { yield return null; }

        this.Apply();
	}

    private void Apply()
    {
		UITexture tex = original.GetComponent<UITexture>();
        // The first path uses the existing texture; each further path gets a copy in the grid,
        // and every page's index is recorded by its object's instance ID.
        for (int i = 0; i < m_pict_paths.Length; ++i)
        {
            UITexture page = (i == 0) ? tex : NGUITools.AddChild(grid.gameObject, original.gameObject).GetComponent<UITexture>();
            // The result is cast with as, so an asset that is not a Texture2D leaves mainTexture
            // null instead of throwing.
            page.mainTexture = ResourceLoader.Load(m_pict_paths[i]) as Texture2D;
            m_ui_textures.Add(page);
            m_indices[page.gameObject.GetInstanceID()] = i;
        }
        // Lays out the copies using cellWidth, which Awake set to the screen width, so each page
        // spans one screen.
        grid.Reposition();

		// The closing input is wired only after the pages exist.
		StartCoroutine(this.WaitForTapInterval());
	}

	private void SendPage(int send_amount, bool do_center_on = true)
	{
		// Example: with three pages at index 2, SendPage(1) gives 3, which is clamped back to 2,
		// so the last page stays.
		m_currentIndex += send_amount;
		m_currentIndex = Mathf.Clamp(m_currentIndex, 0, m_ui_textures.Count - 1);

        if ((m_currentIndex - 1) < 0) { SetGameObjectActive(left.gameObject, false); }
        else if((m_ui_textures.Count <= m_currentIndex)) { SetGameObjectActive(right.gameObject, false); }
		// do_center_on is false when the move came from the centering component, so the page it
		// already centered is not centered again.
		if (do_center_on)
		{
			UITexture texture = m_ui_textures[m_currentIndex];
			centering.CenterOn(texture.transform);
		}
		SetButtonsActive();
	}

	/// <summary>
	/// Reads the index back from the centered object instead of trusting m_currentIndex. The first
	/// page shows only right, the last shows left and ok, and middle pages show both arrows.
	/// </summary>
	private void SetButtonsActive()
	{
		// Nothing to update until the centering component has chosen a page.
		if (centering.centeredObject == null) return;

		m_currentIndex = m_indices[centering.centeredObject.GetInstanceID()];

		// With a single page there is nothing to browse, so ok stays hidden and the tap collider
		// set up by WaitForTapInterval closes the dialog.
		if (m_ui_textures.Count < 2)
		{
			SetGameObjectActive(ok.gameObject, false);
			StartCoroutine(WaitForTapInterval());
			return;
		}

		if (m_currentIndex == 0)
		{
			SetGameObjectActive(right.gameObject, true);
			SetGameObjectActive(left.gameObject, false);
			SetGameObjectActive(ok.gameObject, false);
		}
		else if (m_currentIndex == m_indices.Count - 1)
		{
			SetGameObjectActive(right.gameObject, false);
			SetGameObjectActive(left.gameObject, true);
			SetGameObjectActive(ok.gameObject, true);
		}
		else
		{
			SetGameObjectActive(right.gameObject, true);
			SetGameObjectActive(left.gameObject, true);
			SetGameObjectActive(ok.gameObject, false);
		}
	}

	private void SetGameObjectActive(GameObject target, bool sw)
	{
		// スクリプトの有効無効を切り替えるだけだと、別のスクリプトとの兼ね合いで
		// 意図した動作にならないケースがあるため、アクティブを含めて切り替える
		if (target.activeSelf != sw) target.SetActive(sw);
	}

	/// <summary>
	/// Picks which collider closes the dialog. During the RTS_1 intro tutorial the gotIt collider
	/// is used and gets a focus circle with the arrow on top. Otherwise the tap collider is used,
	/// with a focus circle only during the GameSummary tutorial. Both routes end in OnClick_Ok, and
	/// the dialog is pushed onto StaticManager, which OnDestroy pops.
	/// </summary>
	private IEnumerator WaitForTapInterval()
	{
		UIEventListener listner;
		if (TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.RTS_1))
		{
			gotItDetector.gameObject.SetActive(true);
			tapDetector.gameObject.SetActive(false);
			listner = UIEventListener.Get(gotItDetector.gameObject);

			CreateFocusCircle(gotItDetector.gameObject, UIAnchor.Side.Top);
		}
		else
		{
			gotItDetector.gameObject.SetActive(false);
			tapDetector.gameObject.SetActive(true);

			listner = UIEventListener.Get(tapDetector.gameObject);

			if (TutorialManager.IsIntroTutorialPlaying(TutorialIntroDef.GameSummary))
			{
				CreateFocusCircle(tapDetector.gameObject, UIAnchor.Side.Bottom);
			}
		}

		listner.onClick = OnClick_Ok;

		StaticManager.Push(gameObject);
		yield break;
	}

	private void CreateFocusCircle(GameObject focusObj, UIAnchor.Side side)
	{
		m_focus = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		// Circle and arrow are sized from the sprite the button tints, at twice its width and
		// height, so focusObj needs a UIButtonColor whose tweenTarget carries a UISprite.
		var anchor = focusObj.GetComponent<UIButtonColor>().tweenTarget.GetComponent<UISprite>();
		m_focus.SetTarget(
			focusObj,
			anchor.width * 2, anchor.height * 2,
			Vector3.zero,
			TapFocusButton
		);
		m_arrow.SetTarget(anchor, side, new Vector3(0, 0, 0));
	}

	/// <summary>
	/// Forwards the tap to the wrapped object's own click handler first, which closes the dialog,
	/// then removes the tutorial overlay.
	/// </summary>
	private void TapFocusButton(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);

		GameObject.Destroy(m_arrow.gameObject);
		GameObject.Destroy(m_focus.gameObject);
	}

	private void OnPageSend(int to_page)
	{
		// Example: at page 1 with the centering reporting page 3, the amount is 2.
		var send_amount = to_page - m_currentIndex;
		SendPage(send_amount, false);
	}

	private void OnClick_Paging(GameObject go)
	{
		SeManager.PlaySelect();

		// The arrow is identified by its GameObject name, so the prefab objects must be named
		// exactly left and right.
		if (go.name == "left") SendPage(-1);
		else if (go.name == "right") SendPage(1);
	}

	private void OnClick_Ok(GameObject go)
	{

		SeManager.PlaySelect();

		if (eventClosed != null)
		{
			eventClosed();
		}

		// 閉じられたことをイベントで知らせるので、Destroy()で消す
		Destroy();
	}

	/// <summary>
	/// Closes as if ok were tapped; OnClick_Ok never reads go, so null is accepted.
	/// </summary>
	private void SendMessageBack()
	{
		OnClick_Ok(null);
	}

	public void Destroy()
	{
		UIManager.DestroyUIObject(gameObject);
	}

	/// <summary>
	/// Instantiates the dialog prefab as a centered UI_DIALOG panel; the caller then calls
	/// SetPictures and may subscribe to eventClosed.
	/// </summary>
	public static PictureExplanation Create()
	{
		var go = UIManager.Create(
					"Assets/Resources/Prefabs/Interfaces/Tutorial/tutorial_explanation.prefab",
					PANEL_TYPE.UI_DIALOG,
					UIAnchor.Side.Center
				 );

		return go.GetComponent<PictureExplanation>();
	}
}
