/// <summary>
/// Panel kinds UI_SYSTEM through UI_MAIN, valued 0 to 3, stored as int.
/// </summary>
public enum PANEL_TYPE : int
{
    UI_SYSTEM = 0,
    UI_DRAMA = 1,
    UI_DIALOG = 2,
    UI_MAIN = 3,
}
