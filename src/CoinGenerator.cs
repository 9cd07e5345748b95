/*
 * Lays out copies of the coin prefab as children of this object when Generate is run from the
 * component's context menu. The CoinGeneratorType picks the shape: a parabola standing in the
 * local XY plane, the same parabola lying in the XZ plane, or a straight row along Z. Each coin is
 * a new instance parented here, so running Generate again adds another set next to the existing
 * one.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour {

    public GameObject coin;

    public CoinGeneratorType type;

    public float height;

    public float count;

    public float coinGap;

    void Start()
    {
        Debug.Log("1111111111");
    }

    /// <summary>
    /// Unity appends a clone suffix to instantiated names; copying the source name back keeps
    /// generated coins named like the prefab.
    /// </summary>
    GameObject Duplicate(GameObject go)
    {
        GameObject obj = Instantiate(go) as GameObject;

        obj.name = go.name;

        return obj;
    }

    [ContextMenu("Generate")]
    private void Generate()
    {
        // Curve points follow y = -4h/TotalX² · x² + h with x = i·coinGap, so the apex is at
        // height h on the centre and the curve reaches zero at x = ±TotalX/2. With count 5,
        // coinGap 1 and height 2, TotalX is 5, i=1 gives 1.68 and i=2 gives 0.72.
        float TotalX = count * coinGap;

        if (type == CoinGeneratorType.ParabolicCurve_V)
        {
            GameObject coinOne = Duplicate(coin);
            coinOne.transform.parent = transform;
            coinOne.transform.localPosition = new Vector3(0f, height, 0f);

            // Pairs are placed symmetrically around the centre coin. With an even count such as 4
            // the bound is 1.5, so only i=1 runs and three coins appear.
            for (int i = 1; i <= (count - 1f) / 2; i++)
            {
                GameObject coinLeft = Duplicate(coin);
                coinLeft.transform.parent = transform;
                coinLeft.transform.localPosition = new Vector3(-i * coinGap, -4 * height / (TotalX * TotalX) * i * i * coinGap * coinGap + height, 0);

                GameObject coinRight = Duplicate(coin);
                coinRight.transform.parent = transform;
                coinRight.transform.localPosition = new Vector3(i * coinGap, -4 * height / (TotalX * TotalX) * i * i * coinGap * coinGap + height, 0);
            }
        }
        else if (type == CoinGeneratorType.ParabolicCurve_H)
        {
            GameObject coinOne = Duplicate(coin);
            coinOne.transform.parent = transform;
            coinOne.transform.localPosition = new Vector3(height, 0f, 0f);

            for (int i = 1; i <= (count - 1f) / 2; i++)
            {
                GameObject coinLeft = Duplicate(coin);
                coinLeft.transform.parent = transform;
                coinLeft.transform.localPosition = new Vector3(-4 * height / (TotalX * TotalX) * i * i * coinGap * coinGap + height, 0, -i * coinGap);

                GameObject coinRight = Duplicate(coin);
                coinRight.transform.parent = transform;
                coinRight.transform.localPosition = new Vector3(-4 * height / (TotalX * TotalX) * i * i * coinGap * coinGap + height, 0, i * coinGap);
            }
        }
        else if (type == CoinGeneratorType.Line)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject coinLine = Duplicate(coin);
                coinLine.transform.parent = transform;
                coinLine.transform.localPosition = new Vector3(0, 0, i * coinGap);
            }
        }
    }

    void Update()
    {

    }
}
