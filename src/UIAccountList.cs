/*
 * Builds the saved-account dropdown from CreateLogInArchive.accountList when it awakes, with one
 * cloned button per account, and hides itself when there are none.
 */
using UnityEngine;

public class UIAccountList : MonoBehaviour {

	public GameObject m_selectAccountButton;
	public Vector3 startposition = new Vector3(8, 100, 0);
	private int value;
	void Awake()
	{
       
	    // The count is read once, so accounts saved later do not appear until this object is
	    // created again.
	    value =CreateLogInArchive.Instance.accountList.Count;
		for(int i =0;i<value;i++)
		{
			GameObject go =(GameObject)Instantiate(m_selectAccountButton);
			go.GetComponent<UILabel>().text = CreateLogInArchive.Instance.accountList[i].account;
			go.GetComponent<EventSelectAccountButton>().index = i;
			go.gameObject.SetActive(true);
			go.transform.parent =this.gameObject.transform;
			// The last list entry sits at startposition and each earlier one 40 units lower. With
			// three accounts, y is 20, 60 and 100 for indexes 0, 1 and 2.
			go.transform.localPosition = startposition - new Vector3(0,40*(value-1-i),0);
		}
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		if(value ==0)
		{
			this.gameObject.SetActive(false);
		}
	}
}
