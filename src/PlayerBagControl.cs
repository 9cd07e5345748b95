/*
 * Keeps one lazily created store of the player's head id, VIP level and three equipment lists:
 * head, Shangyi and Xiayi. Each list entry pairs an equip id with a player number. The Add methods
 * ignore an equip id already in that list, and the Get methods return the equip ids for one player
 * number as a new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBagControl{

	private int m_pSelfHeadID ;

	private int m_pSelfVipLevel ;
 	
	private PlayerBagControl()
	{
		// Every list is created here, so Add and Get never meet null.
		if(m_pClothHeadEquips==null)
		{
		    m_pClothHeadEquips = new List<OnePlayer>();
		}

	    if(m_pClothShangyiEquips==null)
	    {
		    m_pClothShangyiEquips = new List<OnePlayer>();
	    }

	    if(m_pClothXiayiEquips==null)
	    {
		    m_pClothXiayiEquips = new List<OnePlayer>();
		}

	}

	static PlayerBagControl _instance = null;
	public static PlayerBagControl m_instance
	{
		get
		{
			// Created on first access.
			if(_instance == null)
			{
				_instance = new PlayerBagControl();
			}
			return _instance;
		}
	}

	public int GetSelfHeadID
	{
		// Each read copies Role.curRoleID into the field and returns it, replacing whatever
		// SetSelfHeadID stored.
		get { m_pSelfHeadID = Role.curRoleID; return m_pSelfHeadID; }
	}

	public void SetSelfHeadID(int id)
	{
		m_pSelfHeadID = id;
	}


	public int GetSelfVipLevel
	{
		get { return m_pSelfVipLevel; }
	}

	public void SetSelfVipLevel(int id)
	{
		m_pSelfVipLevel = id;
	}
	
	//头上装备
    public List<OnePlayer> m_pClothHeadEquips;

	public void AddHeadEquips(int equipId , int playerNum)
	{
	    // Duplicates are matched by equipId alone: after Add(5, 1), a call to Add(5, 2) is ignored
	    // and GetHeadEquips(2) lacks 5.
	    for(int i = 0 ; i <m_pClothHeadEquips.Count ; i++)
	    {
		    if(m_pClothHeadEquips[i].equipId == equipId)
		    {
			    return ;
		    }
		}
		
		OnePlayer oneplayer = new OnePlayer();
		oneplayer.equipId =  equipId;
		oneplayer.playerNum = playerNum;
		
	    m_pClothHeadEquips.Add(oneplayer);
	}
	public List<int> GetHeadEquips(int playerNum)
	{
	    // A new list on each call, in insertion order; empty when the player number has no
	    // entries.
	    List<int> retIds = new List<int>();

	    for(int i = 0 ; i < m_pClothHeadEquips.Count ; i++)
	    {
		    if(m_pClothHeadEquips[i].playerNum == playerNum)
		    {
				retIds.Add(m_pClothHeadEquips[i].equipId);
		    }
		}
		return retIds;
	}
	
	
	//身上上衣装备
    public List<OnePlayer> m_pClothShangyiEquips;

	public void AddShangyiEquips(int equipId, int playerNum)
	{
	    // Same rule as the head list: the first entry for an equipId wins.
	    for (int i = 0; i < m_pClothShangyiEquips.Count; i++)
	    {
		    if (m_pClothShangyiEquips[i].equipId == equipId)
		    {
			    return;
		    }
		}

		OnePlayer oneplayer = new OnePlayer();
		oneplayer.equipId = equipId;
	    oneplayer.playerNum = playerNum;

	    m_pClothShangyiEquips.Add(oneplayer);
	}
	public List<int> GetShangyiEquips(int playerNum)
	{
	    List<int> retIds = new List<int>();

		for (int i = 0; i < m_pClothShangyiEquips.Count; i++)
	    {
		    if (m_pClothShangyiEquips[i].playerNum == playerNum)
		    {
			    retIds.Add(m_pClothShangyiEquips[i].equipId);
		    }
		}
		return retIds;
	}

    //身上下摆装备
    public List<OnePlayer> m_pClothXiayiEquips;

	public void AddXiayiEquips(int equipId, int playerNum)
	{
		// Same first-entry-wins rule as the other lists.
		for (int i = 0; i < m_pClothXiayiEquips.Count; i++)
	    {
		    if (m_pClothXiayiEquips[i].equipId == equipId)
		    {
				return;
			}
	    }

		OnePlayer oneplayer = new OnePlayer();
		oneplayer.equipId = equipId;
	    oneplayer.playerNum = playerNum;

		m_pClothXiayiEquips.Add(oneplayer);
	}
	public List<int> GetXiayiEquips(int playerNum)
	{
	    List<int> retIds = new List<int>();

		for (int i = 0; i < m_pClothXiayiEquips.Count; i++)
	    {
		    if (m_pClothXiayiEquips[i].playerNum == playerNum)
		    {
			    retIds.Add(m_pClothXiayiEquips[i].equipId);
		    }
		}
		return retIds;
	}


	/// <summary>
	/// One list entry: an equip id and the player number it was added for.
	/// </summary>
	public class OnePlayer
	{
	    public int equipId;
	    public int playerNum;
	}

}
