/*
 * Holds the inspector-editable list of role stats and the id of the selected role; Awake publishes
 * the component as the static Instance. CurrentRoleProp indexes Props by CurrentRoleId directly,
 * so each role's Id must equal its list position. TestAddProp runs from the inspector context menu
 * and replaces the whole list with three fixed sample roles.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class RoleBasicProp
{
    public int Id;
    public string Name;
    public float Speed;
    public int BloodValue;
    public int StarLevel;
    public string Description;
    public string SkillDescription;
    public int Price;
    public GameObject Model;
    public bool IsLock;//是否上锁
}

public class RoleModelMgr : MonoBehaviour 
{

    public static RoleModelMgr Instance;
    public List<RoleBasicProp> Props;
    public int CurrentRoleId;

    /// <summary>
    /// Throws ArgumentOutOfRangeException when CurrentRoleId is negative or not less than
    /// Props.Count.
    /// </summary>
    public RoleBasicProp CurrentRoleProp { get {return Props[CurrentRoleId]; } }

    void Awake()
    {
        Instance = this;
    }

    [ContextMenu("TestAdd")]
    void TestAddProp()
    {
        Props = new List<RoleBasicProp>
        {
            new RoleBasicProp
            {
                Id =0,
                Name ="飞天猪1",
                Speed =10f,
                BloodValue =1,
                StarLevel =1,
                Description ="飞天猪1",
                SkillDescription ="飞天猪的技能1",
                Price =999,
                IsLock =false
            },
             new RoleBasicProp
            {
                Id =1,
                Name ="冲天猪2",
                Speed =10f,
                BloodValue =2,
                StarLevel =2,
                Description ="冲天猪2",
                SkillDescription ="冲天猪的技能2",
                Price =9999,
                IsLock =false
            },
              new RoleBasicProp
            {
                Id =2,
                Name ="冲天猪3",
                Speed =10f,
                BloodValue =2,
                StarLevel =2,
                Description ="冲天猪3",
                SkillDescription ="冲天猪的技能3",
                Price =9999,
                IsLock =false
            },
        };
    }
	// Use this for initialization
	void Start () 
    {
	
	}
}
