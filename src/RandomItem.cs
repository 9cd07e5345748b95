/*
 * Picks one prefab name from items at random, loads it from Resources/Prefabs/Item and parents the
 * new instance at this object's origin with matching rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomItem : MonoBehaviour {
    public List<string> items;
    void Start() {
        int index = Random.Range(0, items.Count);
        var e = Resources.Load("Prefabs/Item/" + items[index]);
        if (e == null) return;
        var entity = Instantiate(e) as GameObject;
        entity.transform.parent = transform;
        entity.transform.rotation = transform.rotation;
        entity.transform.localPosition = new Vector3(0, 0, 0);
    }
}
