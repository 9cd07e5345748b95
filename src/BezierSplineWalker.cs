using UnityEngine;

public class BezierSplineWalker : MonoBehaviour {

    public Spline spl;
    private float distance;
    public float speed=5f;
    // Use this for initialization
    void Start () {
        transform.position = spl.StartPointPosition;

    }

    // Update is called once per frame
    void Update () {

        transform.position = spl.GetPostionByDistance(distance);

        transform.rotation = spl.GetOrientationByDistance(distance);

        //move along the spl 
        distance += speed * Time.deltaTime;
        if (distance >= spl.Length)
        {
            distance = 0f;
        }


	}
}
