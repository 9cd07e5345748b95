/*
 * When clicked, plays the assigned clip through SoundManager, and plays nothing if no clip is set.
 */
using UnityEngine;

public class ButtonClickPlaySound : MonoBehaviour
{
    //按钮音效管理器
    public AudioClip _soundEffect;   
    public ButtonClickPlaySound()
    {
    }

    public void OnClick()
    {
        if(_soundEffect)
        {
            SoundManager.instance.PlaySoundByAudioClip(_soundEffect);
        }
    }
}
