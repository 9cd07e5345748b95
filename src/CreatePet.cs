/*
 * Builds the pet showcase the same way. On Start, each pet's chooseModel from Pet.petDatas is
 * parented under ALLPets in a default pose. CurPetSlowBig then keeps only one pet active and poses
 * it through Setstate. Cur_PetID is what GetCurPetID and GetCurPet report to other scripts reached
 * through Instance.
 */
using UnityEngine;

public class CreatePet : MonoBehaviour {
    public static CreatePet Instance;
    public GameObject ALLPets;
    int PetNum;
    public int Cur_PetID;
    public GameObject[] NewPets; 
    void Awake()
    {
        Instance = this;
    }
    void Start () {
        // PetNum comes from the table, and Pet.petDatas must have at least that many entries.
        PetNum = ALLGameTables.ReadAllTables.Instance.PetNum;
        NewPets = new GameObject[PetNum];          
        this.CreatePets ();
        Cur_PetID = 0;
        CurPetSlowBig(Cur_PetID);
        if (Pet.curPetID >= 30001)
        {
            // Pet ids start at 30001, so 30005 maps to index 4; ids below that, such as -1 when no
            // pet is set, leave the index at 0.
            Cur_PetID = Pet.curPetID - 30001;
        }
    }	
    //只显示curId对应的宠物，并设置其大小和位置
    public void CurPetSlowBig(int curId)
    {
        float cur_size = 300f;
        for (int i = 0; i < PetNum; i++)
        {               
            // Any curId outside 0..PetNum-1 leaves every pet hidden.
            if (i == curId)
            {
                NewPets[i].SetActive(true);
                Setstate(i);             
            }
            else
            {   
                NewPets[i].SetActive(false);  
                
            }
        }        
    }
    public int GetCurPetID()
    {
        return Cur_PetID;
    }
    public GameObject GetCurPet()
    {
        return NewPets[Cur_PetID];
    }
    void CreatePets()
    {
        for (int i = 0; i < PetNum; i++)       
        {                  
            GameObject pet = Pet.petDatas[i].chooseModel;    
            NewPets[i] = pet;            
            pet.transform.localScale = new Vector3(1f, 1f, 1f);
            ExClass.AddChild(this.ALLPets, NewPets[i]);
            NewPets[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            NewPets[i].transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
            NewPets[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    void Setstate(int i)
    {
        // Indexes 1 and 2 only get a larger scale and keep the origin position; indexes with no
        // branch, e.g. 8 or above, keep the unit scale from CreatePets.
        if (i == 1 || i == 2)//火鸟净化,毒王
        {
            NewPets[i].transform.localScale = new Vector3(350f, 350f, 350f);
        }
        if (i == 5 || i == 3)//小虎嗅嗅，小红龙
        {
            NewPets[i].transform.localScale = new Vector3(300f, 300f, 300f);
            NewPets[i].transform.localPosition = new Vector3(0f, 20f, 0f);
        }
        if (i == 0 || i == 6)//幽灵小狼，梅花鹿
        {
            NewPets[i].transform.localScale = new Vector3(300f, 300f, 300f);
            NewPets[i].transform.localPosition = new Vector3(0f, -10f, 0f);
        }
        if (i == 4)//小怪物
        {
            NewPets[i].transform.localScale = new Vector3(350f, 350f, 350f);
            NewPets[i].transform.localPosition = new Vector3(0f, 20f, 0f);
        }
        if (i == 7)//神瞳
        {
            NewPets[i].transform.localScale = new Vector3(250f, 250f, 250f);
            NewPets[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
}
