/*
 * Describes a pet by table ID and resource name, and builds its scene objects from Resources the
 * first time they are read. Player holds the chosen role, pet and ride IDs and the data objects
 * looked up for those IDs. Its model and stat properties pass through to those objects and return
 * null, or 0 for ride stats, when a lookup found nothing. One Player is shared through the static
 * MainPlayer property.
 */
using System;
using UnityEngine;

public class PetData
{
    public int id;
    public string modelResourcePath;
    public int curRoleIndex;
    /// <summary>
    /// Cached wrapper built on the first read of model and dropped by clearModel.
    /// </summary>
    private GameObject mModel;

    public PetData(int id, string modelResourcePath)
    {
        this.id = id;
        this.modelResourcePath = modelResourcePath;
    }
    GameObject mChooseModel;
    public GameObject model
    {
        get
        {
            // Unity's overloaded == treats a destroyed object as null, so a model destroyed
            // elsewhere is rebuilt here on the next read.
            if (mModel == null)
            {
                // An empty parent named PetParent wraps the pet instance, and callers get this
                // wrapper rather than the pet itself.
                mModel = new GameObject();
                mModel.name = "PetParent";
                GameObject pet = UnityEngine.Object.Instantiate(Resources.Load("Pet/" + modelResourcePath)) as GameObject;
                Animator animator = pet.GetComponent<Animator>();
                // The controller comes from a sibling asset whose name ends in Animator. For
                // example, a path of Cat loads Pet/Cat and Pet/CatAnimator.
                RuntimeAnimatorController runCon = Resources.Load<RuntimeAnimatorController>("Pet/" + modelResourcePath + "Animator");
                animator.runtimeAnimatorController = runCon;

                pet.AddComponent<PetAnimationMgr>();
                pet.transform.parent = mModel.transform;
                // This is called on the pet instance, not on the wrapper, so the wrapper's layer
                // stays as created.
                Helper.setLayerWithChild(pet, "Player");
            }
            return mModel;
        }
    }
    public void clearModel()
    {
        // Unity's implicit bool check skips a model that is already destroyed. mChooseModel is not
        // touched and stays cached.
        if (this.mModel)
        {
            ExClass.DestroyAndClearProperty(mModel);
            mModel = null;
        }
    }

    public GameObject chooseModel
    {
        get
        {
            if (mChooseModel == null)
            {
                // A separate instance with no parent and the Chosen controller, cached apart from
                // model, so both can exist at the same time.
                mChooseModel = UnityEngine.Object.Instantiate(Resources.Load("Pet/" + modelResourcePath)) as GameObject;
                Animator animator = mChooseModel.GetComponent<Animator>();
                RuntimeAnimatorController runCon = Resources.Load<RuntimeAnimatorController>("Pet/" + modelResourcePath +"Chosen");
                animator.runtimeAnimatorController = runCon;

                Helper.setLayerWithChild(mChooseModel, "Player");
            }
            return mChooseModel;
        }
    }
}

[Serializable]
public class Player
{
    public int mRoleID;
    public int mPetID;
    public int mRideID;
    public bool isHaveBuyGift;//是否已经购买了礼包
    public bool isHaveRecive;
    /// <summary>
    /// Every lookup runs at once. An ID with no table match leaves its field null, and the getters
    /// below turn that into null or 0.
    /// </summary>
    public Player(int roleID, int petID , int rideID)
    {
        mRoleID = roleID;
        mPetID = petID;
        mRideID = rideID;
        mRoleModelData = Role.GetModelDataById(roleID);
        mPetModelData = Pet.GetModelDataById(petID);
        mRideModelData = Ride.GetModelDataById(rideID);
        mRideData = Ride.GetDataById(rideID);
        mRideEffect = Ride.GetEffectById(rideID);
    } 

    static Player mMainPlayer = null;
    #region ownerData
    public void setRole(int roleID)
    {
        mRoleID = roleID;
        mRoleModelData = Role.GetModelDataById(roleID);
    }
    public void setPet(int petID)
    {
        // A zero ID keeps the stored mPetID but still replaces mPetModelData with the lookup
        // result for zero.
        if (petID != 0)
        {
            mPetID = petID;
        }
        mPetModelData = Pet.GetModelDataById(petID);
    }
    public void setRide(int rideID)
    {
        mRideID = rideID;
        mRideModelData = Ride.GetModelDataById(rideID);
        mRideData = Ride.GetDataById(rideID);
        mRideEffect = Ride.GetEffectById(rideID);
    }
    public void setRideOutAndOn()
    {
        // Reads the global controller singleton, so MainPlayerController.Instance must exist
        // before this is called.
        if(MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
        {
            //演出时强制下坐骑
            setRide(-1);
        }
        else//不是演出则换成服务器端的坐骑数据
        {
            setRide(Ride.curRideID);
        }
    }
    #endregion 

    public static Player MainPlayer
    {
        get
        {
            return mMainPlayer;
        }
        set
        {
            mMainPlayer = value;
        }
    }

    #region PRIVATE_DATA
    ModelData mRoleModelData;

    PetData mPetModelData;
    RideData mRideModelData;
    Ride mRideData = null;
    RideEffect mRideEffect = null;
    #endregion

    #region role
    public GameObject chooseModel
    {
        get
        {
            // Unlike the pet and ride getters this has no null check, so mRoleModelData must have
            // been found for the current role ID.
            return mRoleModelData.chooseModel;
        }
    }
    public GameObject runModel
    {
        get
        {
            return mRoleModelData.runModel;
        }
    }

    #endregion

    #region pet
    public GameObject petChooseModel
    {
        get
        {
            return mPetModelData == null ? null : mPetModelData.chooseModel;
        }
    }
    public GameObject petModel
    {
        get
        {
            return mPetModelData == null ? null : mPetModelData.model;
        }
    }
    #endregion

    #region ride

    public GameObject rideModel
    {
        get
        {
            return mRideModelData == null ? null : mRideModelData.model;
        }
    }

    public GameObject rideEffect
    {
        get
        {
            return mRideEffect == null ? null : mRideEffect.effect;
        }
    }

    public int Movement
    {
        get
        {
            // With no ride, for example after setRide(-1) in item mode when no table row has ID
            // -1, movement and action both read as 0.
            return mRideData != null ? mRideData.Movement : 0;
        }
    }
    public int Action
    {
        get
        {
            return mRideData != null ? mRideData.Action : 0;
        }
    }
    #endregion
}
