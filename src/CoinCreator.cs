/*
 * Places a line of coin prefabs along the scene path ahead of the current position, one per frame,
 * and keeps them in mList so they can be removed together. Create loads the prefab on first use,
 * destroys earlier coins, cancels any running spawn and starts AsyncLoad. DestoryAll clears in the
 * same way but does not restart. Instance is set in Awake, while mList is only created in Start,
 * so the clearing loops need Start to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinCreator : MonoBehaviour {

    public static CoinCreator Instance;
    private Object mCoin;
    private List<GameObject> mList;
    private Coroutine mLoading;

    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        mList = new List<GameObject>();	
	}
	
    public void DestoryAll()
    {
        // The coroutine is stopped before the loop so it cannot add coins to the list while it is
        // being emptied.
        if (mLoading != null) { StopCoroutine(mLoading); mLoading = null; }
        for (int i = 0; i < mList.Count; i++)
        {
            GameObject.Destroy(mList[i]);
            mList[i] = null;
        }

        mList.Clear();
    }

    public void Create(float dis)
    {
        if (mCoin == null)
        {
            mCoin = ItemResource.Instance.GetResource("Prefabs/Item/ItemCoin(Clone)");
        }

        for (int i = 0; i < mList.Count; i++)
        {
            GameObject.Destroy(mList[i]);
            mList[i] = null;
        }
        mList.Clear();

        // Only one spawn coroutine runs at a time; a new Create replaces the old one and keeps its
        // handle.
        if (mLoading != null) { StopCoroutine(mLoading); }
        mLoading = StartCoroutine(AsyncLoad(dis));
    }

    /// <summary>
    /// Starts 20 units past the current path distance and places a coin every 9 units until dis is
    /// covered, yielding after each one. For example, dis 90 gives 10 coins spread over 10 frames.
    /// </summary>
    public IEnumerator AsyncLoad(float dis)
    {
        path_node_t node = ScenePath.Instance.GetCurrentNode();
        float segment = ScenePath.Instance.GetCurrentDis() + 20;

        float total = 0;
        float perdis = 9;

        // local_x is the current lane (-1, 0 or 1, scaled by 3 units). local_temp is nonzero only
        // on a coin that sits halfway during a lane change.
        int local_x = 0;
        int local_count = 10;
        int local_temp = 0;

        

        while (total < dis)
        {

            // The first lane change comes after 10 coins and later ones every 5 to 9. Centre moves
            // to a random side, and a side moves back to centre. Either way that coin takes a 1.5
            // offset toward the side involved, e.g. 0 to 1 puts it at +1.5, and -1 to 0 puts it at
            // -1.5.
            local_count--;

            if (local_count <= 0)
            {
                local_count = Random.Range(5, 10);

                if (local_x == 0)
                {
                    local_x = Random.Range(0, 2) * 2 - 1;
                    if (local_x == 1)
                    {
                        local_temp = 1;
                    }
                    else if (local_x == -1)
                    {
                        local_temp = -1;
                    }
                }
                else if (local_x == -1)
                {
                    local_x = 0;
                    local_temp = -1;
                }
                else if (local_x == 1)
                {
                    local_x = 0;
                    local_temp = 1;
                }
            }
            else
            {
                local_temp = 0;
            }

            // Distance past the end of this node's spline carries over into the next node. The
            // loop waits frame by frame until nextObj exists.
            if (segment > node.spline.Length)
            {
                segment -= node.spline.Length;

                while (node.nextObj == null)
                {
                    yield return 0;
                }

                node = node.nextObj;
            }

            GameObject obj = Instantiate(mCoin) as GameObject;
            mList.Add(obj);

            // Each coin floats 8 units above the spline point and takes the spline's orientation
            // at that distance.
            Vector3 pos = node.spline.GetPostionByDistance(segment);
            if (local_temp == 0)
            {
                //没变
                obj.transform.position = new Vector3(pos.x + local_x * 3.0f, pos.y + 8, pos.z);
            }
            else
            {
                //变
                obj.transform.position = new Vector3(pos.x + local_temp * 1.5f, pos.y + 8, pos.z);
            } 

            obj.transform.rotation = node.spline.GetOrientationByDistance(segment);

            segment += perdis;
            total += perdis;

            yield return 0;
        } 
    }




}
