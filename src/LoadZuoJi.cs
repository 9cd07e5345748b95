/*
 * Fetches ride model 0 from Ride at start and parents it under this object at a fixed local
 * position. Scale is set both before and after AddChild, so the value that holds after parenting
 * is 100.
 */
using UnityEngine;

public class LoadZuoJi : MonoBehaviour
{

    public static LoadZuoJi Instance;

    public GameObject Zuoji;
    private float _time;
    bool isStart;
    float PingLv = 0.09f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

        Zuoji = Ride.GetRide(0);
        GameObject Parent = this.gameObject;
		Zuoji.transform.localScale = new Vector3(100f,100f,100f);
		ExClass.AddChild(Parent,Zuoji);
        Zuoji.transform.localPosition = new Vector3(0f, -80, -300);
        Zuoji.transform.localScale = new Vector3(100f, 100f, 100f);
        isStart = true;

    }

    void Update()
    {
    }
}
