// Stand-in for NGUI: UISlider, a progress bar the player can drag (its value is all the game uses).
public class UISlider : UIProgressBar
{
}
