/*
 * A singleton that instantiates a randomly chosen item prefab at a position; the instance is set
 * in Awake and cleared on destroy.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {

    public Item[] items;
    public static ItemManager instance;

	// Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public Item SpawnProp (Vector3 position) 
    {
        // Returns null when no prefabs are set.
        if (items.Length == 0) return null;
        return Instantiate(items[Random.Range(0, items.Length)], position, Quaternion.identity) as Item;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
