/*
 * Drives the character carousel. When enabled, it stops the animator of every child model and
 * recenters. Each time a child becomes centered, it first stops that model's animator, then passes
 * the child's sibling index to ChooseRole. PlayChosen and PlayIdle act on whichever child is
 * centered now, and Awake publishes the component through the static Instance.
 */
using UnityEngine;
using System.Linq;
using ConchScript;

public class ChooseModelController : ChooseControllerBase 
{
    public UILabel lblName;
    public UILabel lblDescription;
    public GameObject btnOp;

    [HideInInspector]
    public int SelectedRoleId;

    /// <summary>
    /// Computed by subtracting 1000 from SelectedRoleId, so an id of 1003 gives index 3 and an id
    /// below 1000 gives a negative index.
    /// </summary>
    public int SelectedRoleIndex
    {
        get
        {
            return SelectedRoleId - 1000;
        }
    }

    public static ChooseModelController Instance;
	
	void Awake()
	{
		Instance = this;
	}

    public override void BeforeSetCenteredObject(GameObject centeredObject)
    {
        base.BeforeSetCenteredObject(centeredObject);
        centeredObject.GetComponentInChildren<RoleSelectAnimationController>().DisableAnimator();
    }


    public override void AfterSetCenteredObject(GameObject centeredObject)
    {
        base.AfterSetCenteredObject(centeredObject);
        // Passes the position of the centered child among its siblings, counting from 0, not an id
        // read from the model.
        ChooseRole(centeredObject.transform.GetSiblingIndex());
    }

    public override void Start()
    {
        base.Start();

    }

    public override void OnEnable()
    {
        GetComponentsInChildren<RoleSelectAnimationController>().ToList().ForEach(c =>
        {
            c.DisableAnimator();
        });
        Recenter();

        base.OnEnable();
    }

    public override void EnableBind()
    {
        base.EnableBind();
    }

    public override void DisableBind()
    {
        base.DisableBind();
    }

    public void OnCurRoleIdChange(byte[] name, Mars old_value, Mars new_value)
    {
    }

    public void PlayChosen()
    {
        centeredObject.GetComponentInChildren<RoleSelectAnimationController>().PlayChosen();
    }

    public void PlayIdle()
    {
        centeredObject.GetComponentInChildren<RoleSelectAnimationController>().PlayIdle();
    }

    public void OnRoleListChange(byte[] name, string op)
    {
    }


    public void SetOpType(JiaoSeAllUIItem.ItemType itemType)
    {
        btnOp.GetComponent<JiaoSeAllUIItem>().SetItemType(itemType);
    }



    public void ChooseRole(int roleId)
    {
    }
}
