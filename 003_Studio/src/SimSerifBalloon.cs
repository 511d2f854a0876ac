/*
 * A speech balloon that opens with an animation, then types its text, and on a click closes by
 * playing the same clip backwards. Begin resets and plays the clip and puts a per-frame step into
 * m_proc, which waits for the clip to end before calling SetText. Update runs the TalkBox update
 * and then that step. A click closes the balloon only when no text is typing and no step is
 * pending. IsFinished stays false from Begin until the reverse animation has ended and the object
 * has been hidden.
 */
using UnityEngine;
using System;


public class SimSerifBalloon : TalkBox
{
    public bool IsFinished { get; private set; }


    // ==================================
    // Mono Method
    // ==================================
    protected override void Awake()
    {
        gameObject.layer = 18;
        // The widget collider lets NGUI deliver OnClick to this balloon. IsFinished starts true,
        // so a balloon that was never begun reads as finished.
        NGUITools.AddWidgetCollider(this.gameObject);
        IsFinished = true;
        if (m_anim == null)
        {
            m_anim = GetComponent<Animation>();
        }
        base.Awake();
    }


    private void CalcDepth()
    {
        // Each new balloon shifts its widget depths above the last balloon shown, so newer
        // balloons draw on top. A balloon that is already the last one shown keeps its depths.
        if (s_prev_balloon != null && s_prev_balloon != gameObject)
        {
            int depth = NGUITools.CalculateNextDepth(s_prev_balloon);
            UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                widget.depth += depth;
            }
        }
        s_prev_balloon = gameObject;
    }


    public void Begin(string text, CrewWork work)
    {
        Begin(text);

        // The crew picture is attached after the shared Begin has reset and started the balloon.
        CrewTexture.AttachTo(m_texture, work.Visual, CrewTexture.Size.S, true);
    }

    public void Begin(string text)
    {
        // The balloon is turned to look along the main camera's forward axis, so it faces the
        // view. This needs Camera.main to exist.
        transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward);
        SetEnable(true);
        // The label is emptied so old text does not show during the open animation.
        m_label.text = string.Empty;
        gameObject.SetActive(true);

        IsFinished = false;
        m_cach_text = text;

        string anime_name = m_anim.clip.name;
        // Speed 1 from time 0 restarts the clip forward. CloseBalloon leaves speed at -1, so
        // without this reset the balloon would play backwards.
        m_anim[anime_name].speed = 1;
        m_anim[anime_name].normalizedTime = 0.0f;
        m_anim.Play();

        // While this step is pending, OnClick ignores clicks, so the balloon cannot close
        // mid-open.
        m_proc.Func = this.WaitForAnimEnd_Begin;

        CalcDepth();
    }


    void WaitForAnimEnd_Begin()
    {
        if (m_anim.isPlaying)
        {
            return;
        }
        SetText(m_cach_text, true);

        // Clearing the step is what lets a later click close the balloon.
        m_proc.Func = null;
    }

    // ==================================
    // Event Handler
    // ==================================

    void OnClick()
    {
        if (IsTyping)
        {
            return;
        }

        if (m_proc.Func != null)
        {
            return;
        }
        CloseBalloon();
    }

    private void CloseBalloon()
    {
        string anime_name = m_anim.clip.name;
        // Speed -1 from normalized time 1 runs the open animation backwards from its end.
        m_anim[anime_name].speed = -1;
        m_anim[anime_name].normalizedTime = 1.0f;
        m_anim.Play();
        m_proc.Func = this.WaitForAnimEnd_Finish;
    }


    void WaitForAnimEnd_Finish()
    {
        if (m_anim.isPlaying)
        {
            return;
        }

        SetText(string.Empty, false);
        gameObject.SetActive(false);
        IsFinished = true;

        m_proc.Func = null;
    }

    protected override void Update()
    {
        base.Update();
        m_proc.Execute();
    }


    /// <summary>
    /// Returns the SimSerifBalloon component of a new copy of the prefab, or null if the prefab has
    /// none.
    /// </summary>
    public static SimSerifBalloon Create()
    {
        UnityEngine.Object obj = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/sim_serif_balloon.prefab");
        GameObject go = (GameObject)Instantiate(obj);

        return go.GetComponent<SimSerifBalloon>();
    }

    public Animation m_anim;
    public UITexture m_texture;

    private string m_cach_text;
    /// <summary>
    /// This is shared by every balloon, so depth stacking in CalcDepth works across all instances.
    /// </summary>
    private static GameObject s_prev_balloon;
    private Procedure m_proc = new Procedure();
}
