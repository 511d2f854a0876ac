using System;
using UnityEngine;

/// <summary>
/// マップ用のカメラの処理
/// </summary>
public class MapCamera : GameCamera
{
    private int         m_map_area;             // マップブロックの仮想管理番号
    
    [System.NonSerialized]
    public MapMain      m_map_main;             // 自分をコントロールしている MapMain

    /// <summary>
    /// Holds width / height, despite the existing comment saying 1 / aspect; e.g. 1920x1080 gives
    /// about 1.78.
    /// </summary>
    private float       m_aspect;               // 1 / アスペクト比

    /// <summary>
    /// 逆アスペクト比を返す
    /// @note 1 / アスペクト比で計算
    /// </summary>
    /// <returns></returns>
    public float GetAspect()
    {
        return m_aspect;
    }

    /// <summary>
    /// Start
    /// </summary>
    public override void Start()
    {
        m_aspect = (float)Screen.width / (float)Screen.height;
        // -1 means no area is settled yet, so the first CalcMapBlock match always fires
        // ChangeAreaTitle.
        m_map_area = -1;

        base.Start();
    }

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
    {
        base.Update();

        CalcMapBlock();

        // スクロールの固定を checkする
        m_is_freeze_y = m_camera.orthographicSize == m_max_camera_size;
        // With a single area, horizontal scroll locks when that area is narrower on screen than
        // the screen itself.
        if (m_map_main.m_map_func.GetAreaMax() == 1 && m_bounds_one != null)
        {
            Vector3 min = m_camera.WorldToScreenPoint(m_bounds_one[0].min);
            Vector3 max = m_camera.WorldToScreenPoint(m_bounds_one[0].max);
            m_is_freeze_x = (max.x - min.x) < Screen.width;
        }
    }

    void LateUpdate()
    {
        // Bounds are clamped only when the transform actually moved; hasChanged is cleared at the
        // end so the next frame starts fresh.
        if (transform.hasChanged)
        {
            // カメラの移動に制限をかける
            SpringPosition spring = GetComponent<SpringPosition>();
            // The constraint waits until inertia has nearly stopped and no finger is down, and no
            // spring tween is running, so the clamp does not fight an ongoing move.
            if (m_momentum.magnitude < 0.01f && m_pressed == false)
            {
                if (spring == null || spring.enabled == false)
                {
                    m_map_main.m_map_camera.ConstrainToBounds(true);
                }
                
            }

            m_map_main.m_map_func.UpdateHubPosition();
            transform.hasChanged = false;
        }
    }

    /// <summary>
    /// パンでカメラを移動
    /// 端ならさらに慣性を消す
    /// </summary>
    /// <param name="delta">移動パラメータ</param>
    public override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);

        // マップ用補正
        if (!m_is_freeze_x)
        {
            Vector3 constraint = CalculateConstrainOffset();        // 端補正
            // When pushing past the right edge and a further area exists, 0.7 world units of
            // overshoot are allowed, so a drag can reach into the next block.
            if (constraint.x > 0 && m_map_area < (m_map_main.m_map_func.GetAreaMax() -1 ))
            {
                constraint.x -= 0.7f;
                if (constraint.x < 0) constraint.x = 0;
            }
            // The tiny threshold ignores float noise; a real correction also kills momentum so the
            // camera does not bounce off the edge.
            if (constraint.sqrMagnitude > 0.00001f)
            {
                m_transform.position -= constraint;
                m_momentum = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// ズームで補正
    /// </summary>
    /// <param name="fingerPos1">指１の座標</param>
    /// <param name="fingerPos2">指２の座標</param>
    /// <param name="delta">移動量</param>
    public override void OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        base.OnPinchMove(fingerPos1, fingerPos2, delta);

        m_map_main.m_map_func.UpdateHubPosition();
    }


    /// <summary>
    /// マップブロック単位でカメラをセットする
    /// </summary>
    /// <param name="map_area"></param>
    public void SetMapBlock(int map_area, float duraration = 0.2f)
    {
        if (m_map_area != map_area)
        {
            MoveHorizontal(m_bounds_one[map_area].center, m_transform.rotation, m_camera.orthographicSize, duraration);
            // The area is reset to -1 so that CalcMapBlock sets it again once the move settles,
            // and the title updates then.
            m_map_area = -1;
        }
    }

    /// <summary>
    /// Back from a hub's close-up (the quest list): the camera returns to its size and to the
    /// block it is over.
    /// </summary>
    public void RepositPosition()
    {
        int area = Mathf.Max(m_map_area, 0);
        if (area < m_bounds_one.Length)
        {
            MoveHorizontal(m_bounds_one[area].center, m_transform.rotation, m_init_camera_size, 0.2f, UITweener.Method.EaseInOut);
        }
    }

    // マップブロック外壁を参照してエリア番号を確定
    void CalcMapBlock()
    {
        for(int i = 0; i < m_bounds_one.Length; i++)
        {
            Vector3 min = m_camera.WorldToScreenPoint(m_bounds_one[i].min);
            Vector3 max = m_camera.WorldToScreenPoint(m_bounds_one[i].max);
            // A block wider than the screen counts when it covers the whole screen; a narrower
            // block counts when it lies fully on screen. The last match in the loop wins.
            if ((max.x - min.x) > Screen.width)
            {
                // マップブロック内に収まる場合
                if (min.x <= 0 && max.x >= Screen.width) ChangeArea(i);
            }
            else
            {
                if (min.x >= 0 && max.x <= Screen.width) ChangeArea(i);
            }
        }
    }

    // エリア番号のチェック
    void ChangeArea(int area)
    {
        if (m_map_area != area)
        {
            m_map_area = area;
            m_map_main.m_map_func.ChangeAreaTitle(m_map_area);
        }
    }
}
