/*
 * Keeps reusable copies of Prefab. Start creates Amount inactive children, and CreatePoolBullet
 * activates the first inactive copy at the given position and rotation and unparents it.
 */
using System.Collections.Generic;
using UnityEngine;

public class mPooling : MonoBehaviour
{

    public GameObject Prefab;
    public int Amount=5;

    List<GameObject> Pools = new List<GameObject>();

    public int PoolCount
    {
        get { return Amount; }
        set
        {
            SpawnObjets();
            Amount = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < PoolCount; i++)
        {
            SpawnObjets();
        }
    }

    void SpawnObjets()
    {
        GameObject copy = Instantiate(Prefab, this.transform);
        copy.SetActive(false);
        Pools.Add(copy);
    }

    // Create Object
    public GameObject CreatePoolBullet(Vector3 pos, Quaternion rot)
    {
        for (int i = 0; i < Pools.Count; i++)
        {
            if (!Pools[i].activeInHierarchy)
            {
                Pools[i].transform.position = pos;
                Pools[i].transform.rotation = rot;
                // Need Active true after initalize all
                Pools[i].SetActive(true);
                Pools[i].transform.parent = null;
                return Pools[i];

            }
        }
        //If return a null, Amount of enemys keep increasing
        PoolCount++;
        return null;
    }
}
