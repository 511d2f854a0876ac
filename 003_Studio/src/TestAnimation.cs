/*
 * Copies clips named after each MotionData value from the anim source onto every model's Animation
 * at startup, then on any key press plays the MotionName clip on all models. Update relies on the
 * m_anim array that Start fills.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {

public GameObject[] Mdl;

/// <summary>
/// Source of clips, each looked up by the exact enum value name, such as skill_attack1.
/// </summary>
public Animation anim;
public enum MotionData
{
    idle = 0,
    idle_swim,
    walk,
    attack1,
    attack2,
    damage,
    swim,
    death,
    skill_attack1,
    skill_attack2,
    skill_attack3,
    skill_support,
    gunner_skill_ship,
    gunner_walk,
    gunner_idle,
    gunner_sailing,
    gunner_fire,
    win,
    win_swim,

    idle_ajito_gym,
    idle_ajito_lying,
    idle_ajito_sitting,
    idle_ajito_fishing,
    idle_ajito_fishing2,
};
public MotionData MotionName;

private Animation[] m_anim;

private System.Array animArray;

// Use this for initialization
void Start () {

    {
        m_anim = new Animation[Mdl.Length];
        for (int i = 0; i < Mdl.Length; i++)
        {
            m_anim[i] = Mdl[i].GetComponent<Animation>();


            animArray = System.Enum.GetValues(typeof(MotionData));
            for (int j = 0; j < animArray.Length; j++)
            {
                string rmvString = animArray.GetValue(j).ToString();
                AnimationClip cli = anim.GetClip(rmvString);
                if (cli != null)
                {
                    m_anim[i].AddClip(cli, rmvString);
                }
                else
                {
                    // A missing clip is only logged, so that motion cannot play later.
                    Debug.Log("wwwwwwwwwwwwwwwww   " + rmvString);
                }

            }
         }

    }
}

// Update is called once per frame
void Update () {

    if (Input.anyKeyDown)
    {
        for (int i = 0; i < Mdl.Length; i++)
        {
            // Uses the enum name as the clip name, matching the names given to AddClip.
            m_anim[i].Play(((MotionData)MotionName).ToString());
        }
    }

}
}
