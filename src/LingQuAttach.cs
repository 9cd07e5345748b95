/*
 * Handles the claim action on a row. For EMAIL rows, a help request (type 2) starts a help
 * session, an attachment with a positive count is claimed through SendLingQuFuJian, and anything
 * else is deleted. CHALLENGE and MEILI rows do nothing.
 */
using UnityEngine;

public class LingQuAttach : MonoBehaviour {

	public GameObject m_EmailItem;
    public GameObject m_Grid;
    int equipId = -1;
    int equipNum = -1;
    int emailId = -1;

    public void Delete()
    {
        
        // Expects this button to sit two levels below the grid object in the hierarchy.
        m_Grid = this.transform.parent.parent.gameObject;
        MESSAGE_TYPE tempType = m_EmailItem.GetComponent<ChangeSize>().type;
        switch (tempType)
        {
            case MESSAGE_TYPE.EMAIL:
                equipId = m_EmailItem.GetComponent<EmailItem>().equipId;
                equipNum = m_EmailItem.GetComponent<EmailItem>().equipNum;
                emailId = m_EmailItem.GetComponent<EmailItem>().index_id;
				// Only these three ids are stored on MessageNet before any request is sent.
				if(equipId==10000001||equipId==10000002||equipId==10000003){
					MessageNet.m_Instance.Email_equidID = equipId;				
				}
                int type = m_EmailItem.GetComponent<EmailItem>().type;
                if (type == 2)
                {
                    int id = m_EmailItem.GetComponent<EmailItem>().help_id;
                    int state = m_EmailItem.GetComponent<EmailItem>().help_state;
                    // A help_state of 1 maps to true; every other value maps to false.
                    bool b = false;
                    if (state == 1)
                    {
                        b = true;
                    }
                    GameHelpNet.Instance.SendStartHelpMsg(id,b);
                }
                else if(equipNum>0)
                {
                    // The attachment branch is reached only when type is not 2 and equipNum is
                    // above 0. A count of 0 or less falls through to a plain delete.
                    MessageNet.m_Instance.SendLingQuFuJian(emailId, equipNum, m_Grid, m_EmailItem);
                }
                else
                {
                    MessageNet.m_Instance.SendDeleteEmail(emailId, m_Grid, m_EmailItem);
                }
                break;
            case MESSAGE_TYPE.CHALLENGE:

                break;
            case MESSAGE_TYPE.MEILI:

                break;



        }
    }
}
