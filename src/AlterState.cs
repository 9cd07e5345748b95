/*
 * Drives one player seat in the waiting room. SetAlterStateInfo fills the seat with an id, a name
 * and a ready flag, and ClearInfo empties it again. SetReady, SetIdle and SetGaming set m_iState,
 * which DatingReady reads to decide whether a game may start. A friends id of 0 marks an empty
 * seat; ClearInfo writes that value back. AlterLoopState toggles the m_Xiala popup and, on its
 * first opening, picks a ManagePop show type. m_bCheckRelation keeps that choice until ClearInfo
 * resets it.
 */
using UnityEngine;
//function:this script add to 4 head state represent 4 player info 
public class AlterState : MonoBehaviour
{
    public GameObject m_Xiala;
    [HideInInspector]
    public bool m_bUsed;
    [HideInInspector]
    public int m_iFriendsId;
    [HideInInspector]
    public GameObject m_HeadObj;
    public GameObject m_ReadyObj;
    public UILabel m_pipei;
    [HideInInspector]
    public bool m_bMine;
    [HideInInspector]
    public GAMESTATE m_iState;
    public DatingReady m_DatingReady;
    /// <summary>
    /// Set once the popup type is chosen, so the friend-list lookup and type choice run once per
    /// occupancy; ClearInfo sets it back to false.
    /// </summary>
    private bool m_bCheckRelation = false;
    private void Start()
    {
    }

    public void AlterLoopState()
    {
        if (m_Xiala.activeInHierarchy == true)
        {
            m_Xiala.SetActive(false);
        }
        else
        {
            m_Xiala.SetActive(true);
            if (!m_bCheckRelation)
            {
                bool bFriend = AdminTools.Instance.IsInFriendList(m_iFriendsId);
                // The own seat always gets XialaType.Me, whatever the join type or friendship.
                if (m_bMine == true)
                {
                    m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Me);
                }
                else
                {
                    //邀请房
                    if (m_DatingReady.m_iJoinRoomType == 0)
                    {
                        if (bFriend == true)
                        {
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Check);
                        }
                        else
                        {
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Add_Check);
                        }
                    }
                    //快速房
                    else if (m_DatingReady.m_iJoinRoomType == 1)
                    {
                        // Join type 1 differs from the others: a friend gets Check_Kick and a
                        // non-friend gets All. Join type 0 and any other value share the Check /
                        // Add_Check pair.
                        if (bFriend == true)
                        {
                            //可踢
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Check_Kick);
                        }
                        else
                        {
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.All);
                        }

                    }
                    else
                    {
                        if (bFriend == true)
                        {
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Check);
                        }
                        else
                        {
                            m_Xiala.GetComponent<ManagePop>().SetShowType(XialaType.Add_Check);
                        }
                    }
                }
                m_bCheckRelation = true;
            }
        }
    }
    public void SetAlterStateInfo(int iFriendsId, int iAvatarId, string name, bool bMine, int iReady)
    {
        m_bUsed = true;
        m_iFriendsId = iFriendsId;
        m_HeadObj.SetActive(true);
        m_pipei.fontSize = 28;
        m_pipei.text = name;
        m_pipei.gameObject.SetActive(true);
        GetComponent<UIButton>().enabled = true;
        // The mine marker is shown only for the own seat in join type 1, and there the sibling
        // Ready object under the head's parent is hidden too; every other fill hides the marker.
        if (m_DatingReady.GetComponent<DatingReady>().m_iJoinRoomType == 1 && bMine == true)
        {
            
            m_HeadObj.transform.FindChild("mine").gameObject.SetActive(true);
            if (m_HeadObj.transform.parent.FindChild("Ready").gameObject.activeInHierarchy)
            {
                m_HeadObj.transform.parent.FindChild("Ready").gameObject.SetActive(false);
            }
        }
        else
        {
            m_HeadObj.transform.FindChild("mine").gameObject.SetActive(false);

        }
        m_bMine = bMine;
        // Only an iReady of exactly 1 marks the seat ready; any other value leaves m_iState as it
        // was, since SetIdle is not called here.
        if (iReady == 1)
        {
            SetReady();
        }
    }
    public void ClearInfo(bool bMine = false)
    {
        // Map data for this id is deleted from FightGameController only for other players' seats;
        // passing true keeps it.
        if (bMine == false)
        {
            FightGameController.Instance.DeleteMapData(m_iFriendsId);
        }
        m_bUsed = false;
        m_iFriendsId = 0;
        GetComponent<UIButton>().enabled = false;
        m_HeadObj.SetActive(false);
        // SetIdle also hides the ready icon, so a reused seat starts out not ready.
        SetIdle();
        m_Xiala.SetActive(false);
        m_bCheckRelation = false;
        // Re-enables the name label but leaves its text and its GameObject's active state as they
        // were.
        m_pipei.enabled = true;
    }

    //根据头像ID拼接头像SpriteName
    string GetAvatarById(int avatarid)
    {
        return "img_touxiang_0"+avatarid;
    }
    public void SetReady()
    {
        m_iState = GAMESTATE.Ready;
        // While the own-seat marker set in SetAlterStateInfo is active, the ready icon stays
        // hidden even though the state becomes Ready.
        if (m_HeadObj.transform.FindChild("mine").gameObject.activeInHierarchy)
        {
            m_ReadyObj.SetActive(false);
        }
        else
        {
            m_ReadyObj.SetActive(true);
        }
    }
    public void SetIdle()
    {
        m_iState = GAMESTATE.NotReady;
        m_ReadyObj.SetActive(false);
    }
    public void SetGaming()
    {
        m_iState = GAMESTATE.Gaming;
        if (!m_bMine)
        {
            
        }
    }
    public void Give()
    {
        // Hands the seat's id and the displayed name text to PresentData, then hides the child
        // named xiala.
        PresentData.Instance.ChangeToPresent(m_iFriendsId,m_pipei.text);
        transform.FindChild("xiala").gameObject.SetActive(false);
    }
}
