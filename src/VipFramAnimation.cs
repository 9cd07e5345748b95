/*
 * Loops a sprite animation by switching names from VIP0002 to VIP0049, at most one frame per
 * Update and at least 0.03 seconds apart.
 */
using UnityEngine;

public class VipFramAnimation : MonoBehaviour
{


    public UISprite aniSprite;
    float fNextTime = 0;
    float fRate = 0.03f;
    int i = 2;

    int aniCount = 50;
    bool bLoop = true;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (bLoop && i >= aniCount)
        { i = 2; fNextTime = Time.time; }
        if (Time.time > fNextTime && i < aniCount)
        {
            fNextTime = Time.time + fRate;
            // Pads to four digits: 7 gives VIP0007, 12 gives VIP0012.
            if (i < 10)
                aniSprite.spriteName = "VIP000" + i;
            else
                aniSprite.spriteName = "VIP00" + i;
            i++;
        }
    }
}
