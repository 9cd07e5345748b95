/*
 * Holds one role's equipment as committed part ids (head, body, leg, plus role path and name)
 * alongside pending `cur_` copies, and builds cached Unity model instances from Resources. Callers
 * change pending values through ChangePart or SetMedelData. Confirm, Cancel or the model getters
 * then sync committed and pending values and re-skin the model through ReLoadModel. A part is
 * swapped by instantiating a suit prefab, copying its mesh and materials, and remapping its bones
 * by name onto the player's transforms. runModel, aiModel and OtherModel all share the single
 * mRunModel instance, so whichever getter creates it first decides its animation component and
 * controller.
 */
using UnityEngine;
public class ModelData  {
    /// <summary>
    /// Role id; GetEquipString writes it as the first field.
    /// </summary>
    public int id;
	/// <summary>
	/// Committed part item ids. ReLoadModel skips a negative id unless m_RoleId is 1, in which case
	/// a fixed default item is applied instead.
	/// </summary>
	public int head_id;
	public int body_id;
	public int leg_id;

	/// <summary>
	/// Pet and ride ids last applied by LoadPet and LoadRide, used to skip reloading the same
	/// asset. clearRunModel resets them to 0 so the next load always runs.
	/// </summary>
	public int OtherRideId;
	public int OtherPetId;
	
	public int forever;
	
	/// <summary>
	/// Pending part ids. The model getters compare them with the committed ids and re-skin when any
	/// of them differ.
	/// </summary>
	public int cur_head_id;
	public int cur_body_id;
	public int cur_leg_id;
	/// <summary>
	/// Pending ride and pet ids, -1 until set. LoadPet ignores ids below 1, and LoadRide does
	/// nothing for ids of 1 or less.
	/// </summary>
	public int cur_OtherRideId=-1;
	public int cur_OtherPetId=-1;
	
	
	/// <summary>
	/// Together these form the prefab path "Role/pathName/roleName" and the prefixes of the
	/// animator controller asset names.
	/// </summary>
	public string pathName;
	public string roleName;


	/// <summary>
	/// Pending role path and name. OtherModel and ResetOtherModel rebuild the instance when these
	/// differ from the committed values.
	/// </summary>
	public string cur_pathName;
	public string cur_roleName;


	public string m_Name;
	public int m_Price;
	public int m_EquipId;
	public int m_RoleId;
	public int m_Currency;
	public string m_RoleDes;
	public string m_NameIcon;
	/// <summary>
	/// LoadCrown maps each non-Null value to a crown prefab.
	/// </summary>
	public enum CrownType
	{
		Null = 0,
		Gold = 1,
		Silver = 2,
		Copper = 3,
	}
	public GameObject crown = null;
	/// <summary>
	/// Cached instances: the choose model, the model shared by the run, AI and other-player
	/// getters, and the composite root built by getPlayerModel.
	/// </summary>
	GameObject mChooseModel = null;
	GameObject mRunModel  = null;
	GameObject mPlayerModel = null;
	/// <summary>
	/// Controllers are loaded once on first getter access and reused afterwards.
	/// </summary>
	RuntimeAnimatorController m_ChosenController = null;
	RuntimeAnimatorController m_RunController = null;
	RuntimeAnimatorController m_AiController = null;
	public bool HuangguanOpen = false;//皇冠是否有显示
	/// <summary>
	/// Copies the catalog and committed fields and sets the pending parts and path from the
	/// committed values, so the copy starts with no pending change. Cached models and ride and pet
	/// ids are not copied and keep their field defaults.
	/// </summary>
	public ModelData( ModelData md )
	{
		m_NameIcon = md.m_NameIcon;
		m_RoleDes = md.m_RoleDes;
		m_Currency = md.m_Currency;
		m_RoleId = md.m_RoleId;
		m_EquipId = md.m_EquipId;
		m_Price = md.m_Price;
		m_Name = md.m_Name;

		id = md.id;
		head_id = md.head_id;
		body_id = md.body_id;
		leg_id = md.leg_id;

		cur_head_id = md.head_id;
		cur_body_id = md.body_id;
		cur_leg_id = md.leg_id;
		forever = md.forever;
		pathName = md.pathName;
		roleName = md.roleName;

		cur_pathName = md.pathName;
		cur_roleName = md.roleName;

	}
	/// <summary>
	/// Builds from table values, with pending parts and path set equal to the committed ones.
	/// </summary>
	public ModelData(string nameIcon, string des, int Currency, int roleId, int equipId, int Price, string name, int id, int head_id, int body_id, int leg_id, int forever, string pathName, string roleName)
	{
		m_NameIcon = nameIcon;
		m_RoleDes = des;
		m_Currency = Currency;
		m_RoleId = roleId;
		m_EquipId = equipId;
		m_Price = Price;
		m_Name = name;
		
		this.id = id;
		this.head_id = head_id;
		this.body_id = body_id;
		this.leg_id = leg_id;

		this.forever = forever;
		this.pathName = pathName;
		this.roleName = roleName;

		this.cur_pathName = pathName;
		this.cur_roleName = roleName;

		cur_body_id = body_id;
		cur_leg_id = leg_id;
		cur_head_id = head_id;

	}
	/// <summary>
	/// Sets only id and the pending values, so committed parts stay 0 and pathName stays null. The
	/// first OtherModel access goes through InitOtherModel, which commits the pending values before
	/// loading.
	/// </summary>
	public ModelData( int id, int head_id, int body_id, int leg_id, string pathname, string roleName, int PetId, int RideId)
	{
		this.id = id;
		
		cur_head_id = head_id;
		cur_body_id = body_id;
		cur_leg_id = leg_id;
		
		cur_pathName = pathname;
		cur_roleName = roleName;

		cur_OtherRideId=RideId;
		cur_OtherPetId = PetId;
		
		
	}
	/// <summary>
	/// Updates pending values only; the next OtherModel or ResetOtherModel call applies them.
	/// </summary>
	public void SetMedelData(int id, int head_id, int body_id, int leg_id, int PetId, int RideId,string pathname, string roleName)
	{
		this.id = id;
		
		cur_head_id = head_id;
		cur_body_id = body_id;
		cur_leg_id = leg_id;

		cur_OtherRideId=RideId;
		cur_OtherPetId = PetId;
		
		cur_pathName = pathname;
		cur_roleName = roleName;
		
		
	}
	/// <summary>
	/// Commits pending parts, then re-skins the run model if it has been built.
	/// </summary>
	public void Confirm()
	{
		body_id = cur_body_id;
		head_id = cur_head_id;
		leg_id = cur_leg_id;

		if(mRunModel != null)
			ReLoadModel(mRunModel);
	}

	/// <summary>
	/// Reverts pending parts to the committed ones and reapplies them to the choose model, undoing
	/// previewed changes.
	/// </summary>
	public void Cancel()
	{
		cur_head_id = head_id;
		cur_body_id = body_id;
		cur_leg_id = leg_id;
		
		if(mChooseModel != null)
			ReLoadModel(mChooseModel);
	}

	/// <summary>
	/// Looks up the suit name and part type for item_id, then re-skins each child whose name holds
	/// the matching suffix. The pending id is written inside the loop, so it changes only if player
	/// has at least one child. Part types other than 1, 2 and 4 change nothing. Afterwards, suit
	/// effects are re-evaluated against all three pending ids.
	/// </summary>
	public void ChangePart(GameObject player, string pathName, int item_id)
	{
		string suitName = ALLGameTables.ReadAllTables.Instance.GetSuitNameByID(item_id);
		
		int partType = ALLGameTables.ReadAllTables.Instance.GetPartTypeByID(item_id);

		foreach (Transform child in player.transform) 
		{		
			string partName = string.Empty;
			switch (partType) 
			{
			case 1://头
				partName = suitName + "_Head";
				// `IndexOf` > 0 needs the suffix present and not at the start: "B_Head" matches,
				// while a child named just "_Head" does not.
				if (child.name.IndexOf("_Head") > 0) 
				{
					// Head parts get a UVOffset component, added at most once.
					if( !child.gameObject.GetComponent<UVOffset>() )
						child.gameObject.AddComponent<UVOffset>();
					ChangePart(player, child, pathName, suitName, partName);
				}
				cur_head_id = item_id;
				break;
			
			case 2://身体
				partName = suitName + "_Body";
				if (child.name.IndexOf("_Body") > 0) 
				{
					ChangePart(player, child, pathName, suitName, partName);
				}
				cur_body_id = item_id;
				break;
			
			case 4://脚
				partName = suitName + "_Leg";
				if (child.name.IndexOf("_Leg") > 0) 
				{
					ChangePart(player, child, pathName, suitName, partName);
				}
				cur_leg_id = item_id;
				break;
			}
		}

		AddItenEffect(player, cur_head_id, cur_body_id, cur_leg_id);
	}

	/// <summary>
	/// Same part swap as the instance ChangePart, but it neither records pending ids nor updates
	/// suit effects. LoadModelByID uses it on standalone models.
	/// </summary>
	public static void ChangeParts(GameObject player, string pathName, int item_id)
	{
		string suitName = ALLGameTables.ReadAllTables.Instance.GetSuitNameByID(item_id)
		;
		int partType = ALLGameTables.ReadAllTables.Instance.GetPartTypeByID(item_id);

		foreach (Transform child in player.transform) 
		{							
			string partName = string.Empty;
			switch (partType) 
			{
			case 1://头
				partName = suitName + "_Head";		
				if (child.name.IndexOf("_Head") > 0) 
				{
					if( !child.gameObject.GetComponent<UVOffset>() )
						child.gameObject.AddComponent<UVOffset>();
					ChangePart(player, child, pathName, suitName, partName);
				}
				break;				
			case 2://身体			
				partName = suitName + "_Body";	
				if (child.name.IndexOf("_Body") > 0) 
				{
					ChangePart(player, child, pathName, suitName, partName);
				}
				break;			
			case 4://脚			
				partName = suitName + "_Leg";	
				if (child.name.IndexOf("_Leg") > 0) 
				{
					ChangePart(player, child, pathName, suitName, partName);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Replaces the first SkinnedMeshRenderer under child with the mesh, materials and bones of the
	/// part named partName inside a temporary instance of "Role/pathName/suitName". It returns
	/// early when child has no renderer. The temporary instance is destroyed whether or not the
	/// part was found.
	/// </summary>
	public static void ChangePart(GameObject player, Transform child, string pathName, string suitName, string partName)
	{
		SkinnedMeshRenderer[] temprender = child.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		if (temprender.Length <= 0 || temprender[0] == null)
			return;

		GameObject obj = Object.Instantiate(Resources.Load("Role/" + pathName + "/" + suitName)) as GameObject;
		
		GameObject realPart = null;
		foreach (Transform child1 in obj.transform) 
		{
			if (child1.name == partName)
			{
				realPart = child1.gameObject;
				break;
			}
		}
		
		if (realPart) 
		{
			// The renderer found here belongs to the temporary instance, so only its mesh and
			// materials are reused. Its bone list is translated to the player's own transforms
			// before the instance is destroyed.
			SkinnedMeshRenderer skinmeshRenderer = realPart.GetComponentInChildren<SkinnedMeshRenderer>();
			Transform[] allTrans = player.GetComponentsInChildren<Transform>(true);
			Transform[] allneedBone = skinmeshRenderer.bones;				
			System.Collections.Generic.List<Transform> tList = new System.Collections.Generic.List<Transform>();
			
			// For each source bone in order, every player transform with the same name is
			// appended. With source bones [Hip, Spine], the result is [player Hip, player Spine].
			// A name that occurs twice under player adds two entries and shifts later indices.
			foreach (Transform all in allneedBone) 
			{
				foreach (Transform obja in allTrans) 
				{
					if (all != null && obja != null)
					{
						if (all.name != obja.name) 
						{
							continue;
						}	
						tList.Add(obja);
					}
				}
			}
			
			
			temprender[0].bones = tList.ToArray();
			temprender[0].sharedMesh = skinmeshRenderer.sharedMesh;
			temprender[0].materials = skinmeshRenderer.materials;
			allTrans = player.GetComponentsInChildren<Transform>();
		}
		
		obj.DestroyAndClearProperty ();
	}

	/// <summary>
	/// Reapplies committed ids to each part child. Each ChangePart call also sets the pending id to
	/// the applied item. With a negative committed id and m_RoleId 1, the pending id becomes the
	/// default item and so differs from the committed one.
	/// </summary>
	public void ReLoadModel(GameObject model)
	{
		foreach (Transform child in model.transform) 
		{						
			if (child.name.IndexOf("_Body") > 0) 
			{
				if( body_id >= 0 )
					this.ChangePart(model, pathName, body_id);
				else if( m_RoleId == 1 )
					this.ChangePart(model, pathName, 41002);
			}
			else if (child.name.IndexOf("_Head") > 0) 
			{
				if( head_id >= 0 )
					this.ChangePart(model, pathName, head_id);
				else if( m_RoleId == 1 )
					this.ChangePart(model, pathName, 41001);
			}
			else if (child.name.IndexOf("_Leg") > 0) 
			{
				if( leg_id >= 0 )
					this.ChangePart(model, pathName, leg_id);
				else if( m_RoleId == 1 )
					this.ChangePart(model, pathName, 41003);
			}
		}
	}
	
	/// <summary>
	/// When ButtonM.Instance.role2017id is 1 to 5, a fixed path replaces the argument; any other
	/// value keeps it. The result is a new instance of "Role/" + path.
	/// </summary>
	public GameObject loadModel(string path)
	{
		if( ButtonM.Instance.role2017id==1)
		{
			path="B_T01/B_T11";
		}else if( ButtonM.Instance.role2017id==2)
		{
			path="G_T01/G_T10";
		}else if( ButtonM.Instance.role2017id==3)
		{
			path="B_T01/B_T12";
		}else if( ButtonM.Instance.role2017id==4)
		{
			path="B_T01/B_T16";
		}else if( ButtonM.Instance.role2017id==5)
		{
			path="G_T01/G_T09";
		}
		Debug.LogError(path);
		GameObject role = Object.Instantiate(Resources.Load("Role/" + path)) as GameObject;
		
		return role;
	}
	
	public string GetEquipString()
	{
		// Format "role;head,body,leg;pet;ride;". Pet and ride come from Pet.curPetID and
		// Ride.curRideID, not from this object. For example, role 3, parts 10, 20, 30, pet 5 and
		// ride 7 give "3;10,20,30;5;7;".
		return string.Empty + id + ";" + cur_head_id + "," + cur_body_id + "," + cur_leg_id + ";" + Pet.curPetID + ";" + Ride.curRideID + ";";
	}
	/// <summary>
	/// Parses the GetEquipString format into the ref arguments. Each field is written only after
	/// its terminating ';' is found, so a truncated string leaves later arguments unchanged, and
	/// the ride needs the trailing ';'. "3;10,20,30;5;7;" yields role 3, head 10, body 20, leg 30,
	/// pet 5 and ride 7. `int.Parse` throws on non-numeric fields.
	/// </summary>
	public static void HandleEquipString(string strMain, ref int iRoleId, ref int head_id, ref int body_id, ref int leg_id, ref int iPetId, ref int iRideId)
	{
		int index = strMain.IndexOf (";");
		if (index == -1) 
		{
			return;
		}
		string str = strMain.Substring (0, index);
		iRoleId = int.Parse (str);
		strMain = strMain.Substring (index + 1, strMain.Length - index - 1);

		
		index = strMain.IndexOf (";");
		if (index == -1) 
		{
			return;
		}
		str = strMain.Substring (0, index);
		strMain = strMain.Substring (index + 1, strMain.Length - index - 1);

		index = str.IndexOf (",");			
		head_id = int.Parse (str.Substring (0, index));
		str = str.Substring (index + 1, str.Length - index - 1);

		index = str.IndexOf (",");			
		body_id = int.Parse (str.Substring (0, index));
		str = str.Substring (index + 1, str.Length - index - 1);
			
		leg_id = int.Parse (str);



		index = strMain.IndexOf (";");
		if (index == -1) 
		{
			return;
		}
		str = strMain.Substring (0, index);
		strMain = strMain.Substring (index + 1, strMain.Length - index - 1);
		iPetId = int.Parse (str);



		index = strMain.IndexOf (";");
		if (index == -1) 
		{
			return;
		}
		iRideId = int.Parse (strMain.Substring (0, index)); 
	}
	/// <summary>
	/// Creates the choose model once, with ChoseAnimationMgr and the "Chosen" controller. On
	/// creation the prefab parts are not reloaded. On later reads, any pending part change is
	/// committed and reapplied, so reading this after previewing parts makes them committed.
	/// </summary>
	public GameObject chooseModel
	{
		get
		{
			if(m_ChosenController == null)
			{
				m_ChosenController = Resources.Load<RuntimeAnimatorController>("Role/" + pathName + "/" + roleName +"Chosen");
			}

			if(mChooseModel == null)
			{
				mChooseModel = loadModel(pathName + "/" + roleName);
				
				mChooseModel.AddComponent<ChoseAnimationMgr>();
				mChooseModel.GetComponent<Animator>().runtimeAnimatorController = m_ChosenController;
			}
			else if(body_id != cur_body_id || head_id != cur_head_id || leg_id != cur_leg_id)
			{
				mChooseModel.transform.parent = null;
                body_id = cur_body_id;
                head_id = cur_head_id;
                leg_id = cur_leg_id;
				ReLoadModel(mChooseModel);
			}

			return mChooseModel;
		}
	}
	/// <summary>
	/// Destroys the shared run model and resets the pet and ride trackers, so the next getter
	/// builds a fresh instance and reloads the pet and ride.
	/// </summary>
	public void clearRunModel()
	{
		if (mRunModel) 
		{
            mRunModel.DestroyAndClearProperty();
			OtherPetId = 0;
			OtherRideId = 0;
			mRunModel = null;
		}
	}
	
	
	/// <summary>
	/// Builds the shared model with the pending parts committed, the pet and ride attached, the
	/// parts re-skinned, and AIAnimationController with the "AIAnimator" controller. If runModel
	/// created the instance first, this returns it with AnimationMgr and the run controller
	/// instead.
	/// </summary>
	public GameObject aiModel
	{
		get
		{
			if(m_AiController == null)
			{
				m_AiController = Resources.Load<RuntimeAnimatorController>("Role/" + pathName + "/" + roleName +"AIAnimator");	
			}

			if(mRunModel == null)
			{
                body_id = cur_body_id;
                head_id = cur_head_id;
                leg_id = cur_leg_id;
				mRunModel = loadModel(pathName + "/" + roleName);							
				LoadPet(mRunModel.transform, cur_OtherPetId);
				LoadRide(mRunModel.transform, cur_OtherRideId);
				
				ReLoadModel(mRunModel);
				mRunModel.AddComponent<AIAnimationController>();
				mRunModel.GetComponent<Animator>().runtimeAnimatorController = m_AiController;
			}
			else if(body_id != cur_body_id || head_id != cur_head_id || leg_id != cur_leg_id)
			{
                mRunModel.transform.parent = null;

                body_id = cur_body_id;
                head_id = cur_head_id;
                leg_id = cur_leg_id;
                ReLoadModel(mRunModel);
                
				// The pet and ride are reapplied after re-skinning, but LoadPet and LoadRide skip
				// ids already applied.
				LoadPet(mRunModel.transform, cur_OtherPetId);
				LoadRide(mRunModel.transform, cur_OtherRideId);
			}
			
			return mRunModel;
		}
	}


	/// <summary>
	/// Builds the shared model with AnimationMgr and the "Animator" controller. The second check is
	/// not an else branch, but right after a build the ids already match, so it does not reload
	/// twice.
	/// </summary>
	public GameObject runModel
	{ 
		get
		{
			if(m_RunController == null)
			{
				m_RunController = Resources.Load<RuntimeAnimatorController>("Role/" + pathName + "/" + roleName +"Animator");	
			}
		
			if(mRunModel == null)
			{
				body_id = cur_body_id;
				head_id = cur_head_id;
				leg_id = cur_leg_id;
				mRunModel = loadModel(pathName + "/" + roleName);
				ReLoadModel(mRunModel);
				mRunModel.AddComponent<AnimationMgr>();
				mRunModel.GetComponent<Animator>().runtimeAnimatorController = m_RunController;
			}
			
			if(body_id != cur_body_id || head_id != cur_head_id || leg_id != cur_leg_id)
			{
				mRunModel.transform.parent = null;
				body_id = cur_body_id;
				head_id = cur_head_id;
				leg_id = cur_leg_id;
				
				ReLoadModel(mRunModel);
			}
			
			return mRunModel;
		}
	}


	
	/// <summary>
	/// Builds on first use, rebuilds when the pending role path or name differs, and otherwise
	/// re-skins changed parts. The pet is checked on every read, and LoadPet skips an unchanged id.
	/// The setter replaces the cached instance without destroying the previous one.
	/// </summary>
	public GameObject OtherModel
	{
		get
		{
			if(mRunModel == null)
			{
				InitOtherModel();
			}
			else if(pathName != cur_pathName || roleName != cur_roleName)
			{
				clearRunModel ();
				InitOtherModel();
			}
			else if(body_id != cur_body_id || head_id != cur_head_id || leg_id != cur_leg_id)
			{
				body_id = cur_body_id;
				head_id = cur_head_id;
				leg_id = cur_leg_id;
				ReLoadModel(mRunModel);
			}
			
			if(cur_OtherPetId > 0)
				LoadPet(mRunModel.transform, cur_OtherPetId);
			
			return mRunModel;
		}
		set
		{
			mRunModel = value;
		}
	}

	/// <summary>
	/// Commits the pending parts, path and role name, builds the instance and attaches the pet. It
	/// does not call ReLoadModel, so the prefab's own parts remain. The controller path uses the
	/// instance name, which `Object.Instantiate` gives a "(Clone)" suffix, so the asset name must
	/// include it.
	/// </summary>
	private void InitOtherModel()
	{
		body_id = cur_body_id;
		head_id = cur_head_id;
		leg_id = cur_leg_id;
		
		pathName = cur_pathName;
		roleName = cur_roleName;
		
        mRunModel = loadModel(pathName + "/" + roleName);			
			LoadPet(mRunModel.transform, cur_OtherPetId);
			
			mRunModel.AddComponent<OtherPlayerAnimatorController>();
			Animator otherAnimator = mRunModel.GetComponent<Animator>();
			
			string resourceStr =  "Prefabs/OtherPlayer/OtherPlayerAnim_" + mRunModel.name;
			RuntimeAnimatorController controller = Resources.Load<RuntimeAnimatorController>(resourceStr);
			otherAnimator.runtimeAnimatorController = controller;		
	}

	public void ShowOtherRide()
	{
		LoadRide(mRunModel.transform, cur_OtherRideId);
	}
	
	public void HideOtherRide()
	{
		// Reading OtherModel here can rebuild or re-skin the model first.
		GameObject obj = OtherModel.transform.Find("F_Skateboard01").gameObject;
		if(obj != null)
			obj.SetActive(false);
	}

	/// <summary>
	/// For a ride id above 1 that differs from the tracked one, copies the mesh and materials of
	/// the CarTables asset's ride prefab onto the F_Skateboard01 child, destroys the temporary
	/// ride, shows the board and marks the controller as riding. For an unchanged id, it only shows
	/// the board and sets riding. With a tracker of 0, id 3 loads the ride, and a second call with
	/// 3 only re-shows it.
	/// </summary>
	void LoadRide(Transform OtherTran, int iRideId)
	{
		if(OtherRideId != iRideId && iRideId > 1)
		{
			OtherRideId = iRideId;
			string rideName = ALLGameTables.ReadAllTables.Instance.CarTables[iRideId].Asset;
			GameObject realRide = Object.Instantiate(Resources.Load("Ride/" + rideName)) as GameObject;
			GameObject Sp = OtherTran.Find("F_Skateboard01").gameObject;
			SkinnedMeshRenderer smr = Sp.GetComponent<SkinnedMeshRenderer>();
			if (Sp != null && realRide != null && smr != null)
			{
				SkinnedMeshRenderer realSmr = realRide.GetComponentInChildren<SkinnedMeshRenderer>();
				smr.sharedMesh = realSmr.sharedMesh;
				smr.sharedMaterials = realSmr.sharedMaterials;
				
				realRide.DestroyAndClearProperty ();
				Sp.SetActive(true);
				
				OtherPlayerAnimatorController playerCtrl = OtherTran.GetComponent<OtherPlayerAnimatorController>();
				if(playerCtrl != null)
					playerCtrl.SetRide(true);
			}
			else 
			{
				smr.sharedMesh = null;
			}
		}
		else if(iRideId > 1)
		{
            
			GameObject Sp = OtherTran.Find("F_Skateboard01").gameObject;
			Sp.SetActive (true);
			OtherTran.GetComponent<OtherPlayerAnimatorController>().SetRide (true);
		}
	}
	
	/// <summary>
	/// Skips pet ids below 1 or equal to the tracked one. Otherwise it destroys any existing "Pet"
	/// child and instantiates the new pet with its "Animator" controller. The pet is renamed "Pet"
	/// so the next call finds and replaces it, and is placed at a fixed local offset.
	/// </summary>
	void LoadPet(Transform OtherTran, int iPetId)
	{
		
		if(OtherPetId == iPetId || iPetId < 1)
		{
			return;
		}

        OtherPetId = iPetId;
		Transform transPet = OtherTran.Find("Pet");
        if(transPet != null)
		{
			GameObject objPet = transPet.gameObject;
			objPet.DestroyAndClearProperty ();
		}
		
		
		string petName = ALLGameTables.ReadAllTables.Instance.PetTables[iPetId].Asset;

        GameObject realPet = Object.Instantiate(Resources.Load("Pet/" + petName)) as GameObject;
		Animator petAnimatior = realPet.GetComponent<Animator> ();
		RuntimeAnimatorController petCtrl =  Resources.Load<RuntimeAnimatorController>("Pet/" + petName + "Animator");
		petAnimatior.runtimeAnimatorController = petCtrl;
		
		realPet.name = "Pet";
		realPet.transform.parent = OtherTran;

        realPet.transform.localRotation = Quaternion.identity;
        realPet.transform.localPosition = new Vector3(0.4f, 0.7f, -0.4f);
	    realPet.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
	
	/// <summary>
	/// Same sync as the OtherModel getter without the first-build branch. When the role path is
	/// unchanged, mRunModel must already exist.
	/// </summary>
	public void ResetOtherModel()
	{
		if(pathName != cur_pathName || roleName != cur_roleName)
		{
			clearRunModel();
			
			InitOtherModel();
		}
		else if(body_id != cur_body_id || head_id != cur_head_id || leg_id != cur_leg_id)
		{
			body_id = cur_body_id;
			head_id = cur_head_id;
			leg_id = cur_leg_id;
			ReLoadModel(mRunModel);
		}
		
		if(cur_OtherPetId > 0)
			LoadPet(mRunModel.transform, cur_OtherPetId);
	}


	/// <summary>
	/// Builds the composite root once and returns it on later calls regardless of later ride or pet
	/// changes. The run model is parented under the root and wings are hidden. The skateboard takes
	/// the mesh of Ride.curRideData.model, whose instance is then destroyed. A ride lifts the model
	/// by 0.8, and the pet sits at (-1,2,-1), or 2.8 high with a ride, at scale 2.
	/// </summary>
	public GameObject getPlayerModel(int roleID, int petID, int rideID)
	{
		if(mPlayerModel == null)
		{
			mPlayerModel = new GameObject();
			GameObject runmodel = runModel;
			
			runmodel.transform.parent = mPlayerModel.transform;
			
			bool hasRide = false;
			GameObject wings = null;
			GameObject skateboard = null;
			GameObject modelRide = null;
			if(Ride.curRideData != null)
				modelRide = Ride.curRideData.model;
			
			foreach(Transform child in runmodel.transform)
			{
				if(child.name == "wings" || child.name == "wing")
				{
					wings = child.gameObject;
					continue;
				}
				if(child.name == "F_Skateboard01")
				{
					skateboard = child.gameObject;
					SkinnedMeshRenderer smr = skateboard.GetComponent<SkinnedMeshRenderer>();
					if(modelRide)
					{
						SkinnedMeshRenderer realSmr = modelRide.GetComponentInChildren<SkinnedMeshRenderer>();
						smr.sharedMesh = realSmr.sharedMesh;
						smr.sharedMaterials = realSmr.sharedMaterials;
						modelRide.DestroyAndClearProperty ();
						hasRide = true;
					}
					else
					{
						smr.sharedMesh = null;
					}
				}
			}
			
			if(wings)
				wings.SetActive(false);
			
			if(skateboard)
			{
				if(hasRide)
					skateboard.SetActive(true);
				else
					skateboard.SetActive(false);
			}
			
			if(hasRide)
				runmodel.transform.localPosition = new Vector3(0, 0.8f, 0);
			else
				runmodel.transform.localPosition = Vector3.zero;
			runmodel.transform.localRotation = Quaternion.identity;
			
			GameObject modelPet = null;
			if(Pet.curPetData != null)
			{
				modelPet = Pet.curPetData.model;
				
				if(modelPet)
				{					
					modelPet.transform.parent = mPlayerModel.transform;
					if(hasRide)
						modelPet.transform.localPosition = new Vector3(-1, 2.8f, -1);
					else
						modelPet.transform.localPosition = new Vector3(-1, 2, -1);
					modelPet.transform.localRotation = Quaternion.identity;
					modelPet.transform.localScale = new Vector3(2, 2, 2);
				}
			}
		}
		
		
		return mPlayerModel;
	}

	
	/// <summary>
	/// Builds a standalone, uncached model from the role table's Asset and Asset2. It applies each
	/// non-negative part id through ChangeParts, hides wings and skateboard, and sets the "Chosen"
	/// controller.
	/// </summary>
	public static GameObject LoadModelByID(RoleMsg r)
	{
		string roleName = ALLGameTables.ReadAllTables.Instance.RoleTables[r.role_id].Asset;
		string roleName2 = ALLGameTables.ReadAllTables.Instance.RoleTables[r.role_id].Asset2;
		
		GameObject role = Object.Instantiate(Resources.Load("Role/" + roleName + "/" + roleName2)) as GameObject;
		if(r.head_id >= 0)
		{
			ChangeParts(role, Role.GetModelDataById(r.role_id).pathName, r.head_id);
		}		
		if(r.body_id >= 0)
		{
			ChangeParts(role, Role.GetModelDataById(r.role_id).pathName, r.body_id);
		}	
		if(r.leg_id >= 0)
		{
			ChangeParts(role, Role.GetModelDataById(r.role_id).pathName, r.leg_id);
		}	
		
		
		foreach(Transform child in role.transform)
		{
			if(child.name == "wings" || child.name == "wing")
			{
				child.gameObject.SetActive(false);
			}
			else if(child.name == "F_Skateboard01")
			{
				child.gameObject.SetActive(false);
			}
		}
		
		
		role.AddComponent<ChoseAnimationMgr>();
		
		RuntimeAnimatorController controller = Resources.Load<RuntimeAnimatorController>("Role/" + roleName + "/" + roleName2 +"Chosen");
		
		role.GetComponent<Animator>().runtimeAnimatorController = controller;
		
		return role;
	}
	
	
	/// <summary>
	/// Attaches one crown prefab under each head child that has no children yet, so repeated calls
	/// do not stack crowns.
	/// </summary>
	public void LoadCrown(GameObject player,CrownType ctype)
	{
		string str = string.Empty;
		switch(ctype)
		{
		case CrownType.Null:
			return;
		case CrownType.Gold:
			str = "Ranking/UI_Huangguan2";
			break;
		case CrownType.Silver:
			str = "Ranking/UI_Huangguan3";
			break;
		case CrownType.Copper:
			str = "Ranking/UI_Huangguan1";
			break;
		default:
			return;
		}

		foreach (Transform child in player.transform) 
		{				
			if (child.name.IndexOf("_Head") > 0) 
			{
				if(child.transform.childCount > 0)
					continue;
				GameObject obj = Object.Instantiate(Resources.Load (str)) as GameObject;
				obj.transform.parent = child.transform;
				obj.transform.localScale = new Vector3(1, 1, 1);
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localPosition = new Vector3(0, 0, 0);
			}
		}
	}

	/// <summary>
	/// Same as LoadCrown but keyed by crown id. crown keeps the last instance created; ids 0 and
	/// unlisted ids add nothing.
	/// </summary>
	public void GongLoadCrown(GameObject player,int CrownId)
	{
		string str = string.Empty;
		switch(CrownId)
		{
		case 0:return;
		case 10000001:
			str = "Ranking/UI_Huangguan2";
			break;
		case 10000002:
			str = "Ranking/UI_Huangguan3";
			break;
		case 10000003:
			str = "Ranking/UI_Huangguan1";
			break;
		default:
			return;
		}

		foreach (Transform child in player.transform) 
		{				
			if (child.name.IndexOf("_Head") > 0) 
			{
				if(child.transform.childCount > 0)
					continue;
				GameObject obj = Object.Instantiate(Resources.Load(str)) as GameObject;
				crown = obj;
				obj.transform.parent = child.transform;
				obj.transform.localScale = new Vector3(1, 1, 1);
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localPosition = new Vector3(0, 0, 0);
			}
		}
	}
	 /// <summary>
	 /// For each table entry whose three item ids equal the given parts, instantiates Effect1 at
	 /// local (0, 0.5, 0) and Effect2 with its prefab local transform, both from
	 /// "Prefabs/Effect/New Folder/". Effects of non-matching entries are destroyed. Finding an
	 /// effect already present returns from the whole method, so the remaining entries are not
	 /// checked on that call.
	 /// </summary>
	 public static void AddItenEffect(GameObject player,int head_id, int body_id, int leg_id)
	{
        foreach (ALLGameTables.ItemEffect effect in ALLGameTables.ReadAllTables.Instance.ItemEffectTable.Values)
        {

            if (effect.ItemSet1 == head_id && effect.ItemSet2 == body_id && effect.ItemSet3 == leg_id)
            {
                string path2 = "Prefabs/Effect/New Folder/";
                if (effect.Effect1 != null)
                {

                    foreach (Transform child in player.transform)
                    {
                        if (child.name.Contains(effect.Effect1))
                        {
                            return;
                        }
                    }
                    string path = path2 + effect.Effect1;
                    GameObject effect1 = Object.Instantiate(Resources.Load(path)) as GameObject;

                    effect1.transform.parent = player.transform;
                    effect1.transform.localPosition = new Vector3(0f, 0.5f, 0f);
                }

                if (effect.Effect2 != null)
                {

                    foreach (Transform child in player.transform)
                    {
                        if (child.name.Contains(effect.Effect2))
                        {
                            return;
                        }
                    }
                    GameObject effect2 = Object.Instantiate(Resources.Load(path2 + effect.Effect2)) as GameObject;
                    effect2.transform.SetParent(player.transform, false);
                }
            }
            else
            {
                foreach (Transform child in player.transform)
                {

                    if (effect.Effect1 != null && child.name.Contains(effect.Effect1))
                    {
                        Object.Destroy(child.gameObject);
                    }
                    if (effect.Effect2 != null && child.name.Contains(effect.Effect2))
                    {
                       
                        Object.Destroy(child.gameObject);
                    }
                }
            }
        }

    }
     /// <summary>
     /// Destroys each child whose name contains any table entry's Effect1; children matching only
     /// Effect2 stay.
     /// </summary>
     public static void CancleSuitEffect(GameObject player)
     {

         foreach (ALLGameTables.ItemEffect effect in ALLGameTables.ReadAllTables.Instance.ItemEffectTable.Values)
         {
             foreach (Transform child in player.transform)
             {

                 if (effect.Effect1 != null && child.name.Contains(effect.Effect1))
                 {
                     Object.Destroy(child.gameObject);
                 }
             }
         }
     }
}
