/*
 * Hosts the term result dialog as a coroutine. Begin creates the product, waits for it to reach
 * its final phase, then destroys the host object made by Create.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// GvGターンリザルト演出
/// </summary>
public class GvGTermResultInfo : SingletonBase<GvGTermResultInfo> 
{
    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
    }

    public IEnumerator Begin( SvGvGTermResult result_data )
    {
        GvGTermResultProduct product = GvGTermResultProduct.Create(result_data);

        // 生成するまで待つ
        while( product == null )
        {
            yield return null;
        }

        // 演出が終わるまで待つ
        while( product.Phase != 4 )
        {
            // Phase 4 is set only after the tap and the closing animation, at the moment the
            // product destroys itself.
            yield return null;
        }

        GameObject.Destroy(this.gameObject);
    }

    static public GvGTermResultInfo Create()
    {
        GameObject go = new GameObject();
        GvGTermResultInfo inst = go.AddComponent<GvGTermResultInfo>();
        return inst;
    }
}
