using UnityEngine;
using System; 

using System.Text.RegularExpressions; // matching string patterns
using System.Globalization; // number decimal separator check

/// <summary>
/// 콜백 전달을 클래스 객체로 하였으니. 이쪽에서 한번에 해결한다.
/// </summary>
public class UICustomLabel : UILabel {
    public string translatedText
    {
		get; private set;
	}

    public string originalText
    {
        get;
        private set;
	}

    /// <summary>
    /// runtime 상에서 업데이트가 필요한 태그 정보만 추려낸 String
    /// </summary>
    public string updatableTagText
    {
        get;
        private set;
    }
    
	public string inspectorText; // Need this field because Inspector's runtime text value has been translated.
	
	
	[HideInInspector]
	public UnityEngine.GameObject[] m_icons = null;
	public IconPlace[] m_placer = null;
	
    protected override void Awake()
    {
        // Clear turns the null text fields into empty strings, so the Length and Empty checks
        // below never see null.
        if (translatedText == null)
        {
			this.Clear();
        }
		
		base.Awake();
	}
	
	void OnDestory()
	{
		foreach (IconPlace i in this.m_placer)
		{
			i.icon = null; // 혹시나 NGUI가 링킹이 걸리지 않게 하기위해.
		}
		
		m_placer = null; // 제대로 만들어 졌다면, 이 시점에 no other references 상태가 되어 있을것이다. 따라서, 단순 deref.
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// for Editor scene prefab support
		if (Application.isPlaying && inspectorText == this.text && inspectorText != "")
		{
			this.SetTagText(inspectorText);
		}
}
	
    public string SetTagText(string str)
    {
        if (translatedText == null)
        {
			this.Clear();
        }

        // Icons from an earlier tagged string exist only after a non-empty translation, so they
        // are removed before new text is set.
        if (0 < this.translatedText.Length)
		{
			ClearIcons();
		}

		// Only strings containing '<' go through StringTagProcessor. Others, including null, are
		// assigned and returned unchanged.
		if (str != null && str.IndexOf ('<') != -1) {
			string updatableTag;

			this.translatedText = StringTagProcessor.Process (str, this, out updatableTag);
			this.originalText = str;
			this.updatableTagText = updatableTag;
			
			if (this.text != this.translatedText)
            {
				this.text = this.translatedText;
			}

			return this.translatedText;
		} else {
			this.Clear();
			this.text = str;
		}

        return str;
    }

	void ClearIcons()
	{
		if (this.m_icons != null)
		{
			foreach (GameObject i in this.m_icons)
			{

				// Destroy is deferred and only allowed while playing; in edit mode
				// DestroyImmediate must be used.
				if (Application.isPlaying)
				{
					UnityEngine.Object.Destroy(i);
				}
				else
				{
					UnityEngine.Object.DestroyImmediate(i);
				}
			}
			
			m_icons = null;
		}
	}
	
    public void Clear()
    {
		ClearIcons();
		
        this.updatableTagText = "";
        this.translatedText = "";
        this.originalText = "";
		
		m_icons = null;
    }


    /// <summary>
    /// The number of lines the label's text takes, wrapped at the label's width (chat cells size
    /// their collider by it).
    /// </summary>
    public int LineCount
    {
        get
        {
            UpdateNGUIText();
            return (int)(NGUIText.CalculatePrintedSize(this.text).y / NGUIText.fontSize);
        }
    }

    public void UpdateTagValue()
    {
		// Only labels whose tags produced updatable parts are re-translated; Clear sets this field
		// to empty.
		if (this.updatableTagText != string.Empty)
        {
			this.translatedText = StringTagProcessor.Translate(this.updatableTagText);
			this.text = this.translatedText;
        }
    }

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		base.OnFill(verts, uvs, cols);
	}
	
	public new Vector2 ApplyOffset(BetterList<Vector3> vertices, int start)
	{
		return base.ApplyOffset(vertices, start);
	}
	
}
