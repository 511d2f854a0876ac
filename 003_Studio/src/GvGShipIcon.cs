/*
 * Displays one ship on the GvG map with a bobbing tween, a name label and a sunk state.
 * BuildShipIcon picks the textures and facing from a defender entry. SetDefeated swaps to the sunk
 * texture, stops the tween and adds a smoke effect, and SetAlive reverses those steps.
 */
using System;
using UnityEngine;

public class GvGShipIcon : MonoBehaviour 
{
    public const string SHIP_ICON_PATH = "Assets/Download/Textures/GvG/Map/";
    public const string SHIP_SINK = "map_gvg_shipsink_01.png";
    [SerializeField] private UITexture texture;
    [SerializeField] private UILabel name_label;

    private GameObject eff_smoke;

    private string ship_icon_name = string.Empty;
    private string sink_icon_name = string.Empty;
    public int Height { get { return texture.height; } }
    public int Width { get { return texture.width; } }

    void SetFlip(UITexture.Flip flip)
    {
        texture.flip = flip;
    }

    public void SetName(string name)
    {
        name_label.text = name;
    }

    private void Awake()
    {
        var tween = GetComponent<TweenPosition>();
        // A random start delay of up to half a second keeps the ships from bobbing in step.
        tween.delay = UnityEngine.Random.Range(0.0f, 0.5f);
    }

    public void SetDefeated()
    {
        // sink_icon_name holds a bare name, so the folder and extension are added here. By
        // contrast, BuildShipIcon stores ship_icon_name as a full path.
        var tex = ResourceLoader.Load(SHIP_ICON_PATH + sink_icon_name + ".png") as Texture2D;
        texture.mainTexture = tex;

        var tween = GetComponent<TweenPosition>();
        tween.enabled = false;

        var prefab = ResourceLoader.Load("Assets/Download/Prefabs/Effects/eff_gvg_smoke_001.prefab");

        var obj = Instantiate(prefab) as GameObject;

        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        eff_smoke = obj;
    }

    public void SetAlive()
    {

        if (eff_smoke != null)
        {
            GameObject.Destroy(eff_smoke);
        }
        var tween = base.GetComponent<TweenPosition>();
        tween.enabled = true;
        texture.mainTexture = ResourceLoader.Load(ship_icon_name) as Texture2D;
    }

    public void BuildShipIcon(SvGvGDefender piece, bool is_my_guild_side,bool is_defender)
    {

        UITexture.Flip flip = UITexture.Flip.Nothing;
        ship_icon_name = string.Concat(SHIP_ICON_PATH + piece.ship_tex + ".png");

        // Only ships that are neither defenders nor on the player's side face the other way.
        if (!is_defender && !is_my_guild_side)
        {
            flip = UITexture.Flip.Horizontally;

        }
        sink_icon_name = piece.sink_tex;
        texture.mainTexture = ResourceLoader.Load(ship_icon_name) as Texture2D;
        SetFlip(flip);

        //自分か
        if (piece.user_id == UserDataManager.UserID && UserDataManager.IsReady)
        {
            // The name label is filled only for the current user's own ship, and only once user
            // data is ready. Other ships keep the prefab text.
            SetName(UserDataManager.Param.name);
        }

    }
}
