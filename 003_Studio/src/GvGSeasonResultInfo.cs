/*
 * Runs the season result dialog as a coroutine. Begin creates the result product, waits until it
 * is gone, then destroys the host object that Create built.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// GvGシーズンリザルト演出
/// </summary>
public class GvGSeasonResultInfo : SingletonBase<GvGSeasonResultInfo> 
{
    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
    }

    public IEnumerator Begin( SvGvGSeasonResult result_data )
    {
        GvGSeasonResultProduct product = GvGSeasonResultProduct.Create(result_data);

        // 演出が閉じられるまで待つ
        while( product != null )
        {
            // Unity's null comparison turns true once the product's object is destroyed, which its
            // close step does after the OK button is pressed.
            yield return null;
        }

        GameObject.Destroy(this.gameObject);
    }

    static public GvGSeasonResultInfo Create()
    {
        GameObject go = new GameObject();
        GvGSeasonResultInfo inst = go.AddComponent<GvGSeasonResultInfo>();
        return inst;
    }
}
