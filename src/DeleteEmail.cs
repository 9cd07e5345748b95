/*
 * Deletes one message row. Delete reads the row's ChangeSize type to find which item component
 * holds the message id and which grid singleton owns the row. It then passes the id, the grid and
 * the row to MessageNet.SendDeleteEmail. m_EmailItem must be assigned before Delete is called.
 */
using UnityEngine;

public class DeleteEmail : MonoBehaviour {

    private static DeleteEmail _instance = null;
    /// <summary>
    /// Looks the component up in the scene on first access and caches it. It stays null if the
    /// scene has no DeleteEmail.
    /// </summary>
    public static DeleteEmail m_Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DeleteEmail>();
            }
            return _instance;
        }
    }


    public GameObject m_EmailItem;

    public GameObject m_Grid;
    /// <summary>
    /// If the row's type matches none of the four cases, Delete sends whatever id is stored here:
    /// -1 on the first call, otherwise the id from the previous call.
    /// </summary>
    int index_id = -1;

    public void Delete()
    {  
        switch (this.m_EmailItem.GetComponent<ChangeSize>().type)
        {
            case MESSAGE_TYPE.EMAIL:
                this.index_id = this.m_EmailItem.GetComponent<EmailItem>().index_id;
                // Each case overwrites m_Grid, so the inspector value is only used when no case
                // matches.
                this.m_Grid = EmailGrid.m_Instance.transform.gameObject;
                break;
            case MESSAGE_TYPE.CHALLENGE:
                this.index_id = this.m_EmailItem.GetComponent<MessageChallengeItem>().index_id;
                this.m_Grid = MessageChallengeGrid.m_Instance.transform.gameObject;
                break;
            case MESSAGE_TYPE.MEILI:
                this.index_id = this.m_EmailItem.GetComponent<MessageMeiLiItem>().index_id;
                this.m_Grid = MessageMeiLiGrid.m_Instance.transform.gameObject;
                break;
            case MESSAGE_TYPE.XiaoZhiTiao:
                this.index_id = m_EmailItem.GetComponent<PaperItem>().index_id;
                m_Grid = PaperGrid.m_Instance.transform.gameObject;
                break;
 
        }        
        MessageNet.m_Instance.SendDeleteEmail(this.index_id, this.m_Grid, this.m_EmailItem);


    }
}
