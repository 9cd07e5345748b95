// Stand-in for NGUI: UITexture, a widget showing one texture (only its widget values are used).
public class UITexture : UIBasicSprite
{
}
