/*
 * Lazily created singleton holder: the first read of Instance creates the object, and later reads
 * return it.
 */
using UnityEngine;

public class PlayerMsg{
    private static PlayerMsg sInstance;

    public PlayerMsg()
    {
        
    }

    public static PlayerMsg Instance
    {
        get {
            if (sInstance == null)
            {
                sInstance = new PlayerMsg();
            }
            return sInstance;
        }
    }

}
