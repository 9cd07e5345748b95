using UnityEngine;

// the guide bear (NewComerGuide/MuZhiXiong_Skin): runs ahead at speed, ChangeExcalmation shows its mark
public class MuzhixiongExclamation : MonoBehaviour
{
    public static MuzhixiongExclamation instance;
    public float speed;
    public GameObject exclamation;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        transform.Translate(0, 0, speed * Time.deltaTime);
    }

    public void ChangeExcalmation()
    {
        exclamation.SetActive(!exclamation.activeSelf);
    }
}
