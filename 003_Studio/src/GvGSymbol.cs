/*
 * Represents one location on the GvG map. Set fills the landmark texture, robbed-point count,
 * name, treasure icons, remaining ship count and color bonus badge from the server location data,
 * then keeps that data for LocationData. Clicks come through the exposed event listener, whose
 * parameter is this symbol, and drags are passed on to the map camera.
 */
using UnityEngine;

public class GvGSymbol : MonoBehaviour
{
    [SerializeField] private UIEventListener button;
    [SerializeField] private UILabel location_label;
    [SerializeField] private UICustomLabel left_num_label;
    [SerializeField] private UICustomLabel ship_num_label;
    [SerializeField] private GvgTresureIconLineUp tresure_icon;
    [SerializeField] private UITexture landmark_texture; 
    [SerializeField] private UISprite enColorBg;
    [SerializeField] private UICustomLabel enColorLabel;

    public const string LANDMARK_PATH = "Assets/Download/Textures/GvG/Map/";
    public const string LANDMARK_DEFEAT_TEXTURE = "_map_gvg_landmark_broken_";

    private SvGvGDefender[] defenders;
    private SvGvGLocation m_location_data;
    public SvGvGLocation LocationData { get { return m_location_data; } }
    public GvgTresureIconLineUp Tresures { get { return tresure_icon; }}


    private GvGMapCamera m_camera;
    private string texture_name = string.Empty;

    private void Awake()
    {
        if( location_label != null)
        {
            location_label.text = string.Empty;
        }

        if (left_num_label != null)
        {
            left_num_label.SetTagText(string.Empty);
        }
        if (button != null)
        {
            // Click handlers can read the symbol back from the listener's parameter.
            button.parameter = this;
        }


        enColorLabel.SetTagText(string.Empty);

        // If the main camera has no GvGMapCamera, m_camera stays null and OnDrag does nothing.
        m_camera = Camera.main.gameObject.GetComponent<GvGMapCamera>();

    }

    void Start()
    {
        NGUITools.SetLayer(gameObject, 18);
    }

    public void Set(SvGvGLocation location_data)
    {
        // The name must be stored before SetLocationTexture, which reads it when the location is
        // not crushed.
        texture_name = location_data.texture;
        SetLocationTexture(location_data.is_crush == 1);
        
        left_num_label.SetTagText(string.Concat("<icon=font_gvg_box_icon_32>x" , location_data.point_robbed));
        location_label.text = location_data.name;

        tresure_icon.Setup(location_data);
        int residue = location_data.ship_max - location_data.ship_defeat;
        // Clamped so extra defeats never show a negative count; ship_max 5 with 7 defeated shows
        // 0.
        residue = Mathf.Max(0, residue);
        SetShipNum(residue);
        ColorTypeDef enColor = (ColorTypeDef)(location_data.bonus_color);

        // A bonus color shows the localized bonus label and tints the background dark red, green
        // or blue. White keeps the prefab's background color.
        if (enColor != ColorTypeDef.NONE)
        {
            var color = IconTagDef.GetHeroColor_24(enColor) + Localization.Get("GVG_LOCATION_COLOR_BONUS");
            enColorLabel.SetTagText(color);

            switch (enColor)
            {

                case ColorTypeDef.RED:
                    this.enColorBg.color = new Color(0.7058824f,0.0f,0.0f);
                    break;
                case ColorTypeDef.GREEN:
                    this.enColorBg.color = new Color(0.0f,0.7058824f,0.0f);
                    break;
                case ColorTypeDef.BLUE:
                    this.enColorBg.color = new Color(0.0f,0.0f,0.7058824f);
                    break;
                case ColorTypeDef.WHITE:
                    break;

            }
        }
        else
        {

            // Without a bonus, both the badge background and its label are hidden.
            enColorBg.enabled = false;
            enColorLabel.enabled = false;
        
        }

        m_location_data = location_data;
    }

    public void SetShipNum(int count)
    {
        ship_num_label.SetTagText("<icon=font_ship_icon_24>x" + count);
    }

    public UIEventListener GetClickEventHandler()
    {
        return button;
    }

    public void SetLocationTexture(bool is_crush)
    {
        if (is_crush)
        {
            // A crushed location shows the shared broken landmark texture regardless of its own
            // texture name.
            landmark_texture.mainTexture = ResourceLoader.Load(LANDMARK_PATH + LANDMARK_DEFEAT_TEXTURE + ".png") as Texture2D;
        }
        else
        {
            landmark_texture.mainTexture = ResourceLoader.Load(LANDMARK_PATH + texture_name + ".png") as Texture2D;
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Forwards drags over the symbol to the camera, so the map still pans when a drag starts
        // on a location.
        if (m_camera != null)
        {
            m_camera.OnDrag(delta);
        }
    }
}
