/*
 * Destroys the assigned object and then asks Unity to unload assets nothing references; with
 * nothing assigned it does nothing.
 */
using UnityEngine;

public class DeleteUI : MonoBehaviour {

    public GameObject m_Obj;

    public void DeleteObj()
    {
        if (m_Obj != null)
        {
            Destroy(m_Obj);
            Resources.UnloadUnusedAssets();
        }
    }
}
