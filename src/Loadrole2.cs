/*
 * At start, parents the currently chosen role model under this object, which Awake stores as
 * Parent, and gives it a fixed local position and a scale of 150.
 */
using UnityEngine;

public class LoadRole2 : MonoBehaviour {

    public static LoadRole2 Instance;
    public GameObject m_Role;
    public GameObject Parent;
    private float _time;
    bool isStart;
    float PingLv = 0.09f;

    void Awake()
    {
        Instance = this;
        Parent = this.gameObject;
    }

    void Start()
    {
        m_Role = Role.curModel.chooseModel;
		ExClass.AddChild(Parent,m_Role);
		m_Role.transform.localPosition = new Vector3(0,-140,-300);
		m_Role.transform.localScale = new Vector3(150f,150f,150f);
        isStart = true; 
    }

    void Update()
    {
    }
}
