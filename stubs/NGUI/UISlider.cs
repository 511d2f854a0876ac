// Stand-in for NGUI's UISlider (NGUI widget kit): a progress bar the user can drag.
public class UISlider : UIProgressBar
{
}
