using UnityEngine;

public class GameManager : MonoBehaviour 
{
    public GameStatus gameStatus;
    public GameManager Instance;

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
