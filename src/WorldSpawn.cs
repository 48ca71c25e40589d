/*
 * Scrolls the object toward negative z at Speed units per second and spawns copies of MyCaveObject
 * as its children. StartMoving schedules Generate to repeat and turns on the motion. Stop freezes
 * the motion and makes later Generate calls do nothing without cancelling them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public partial class WorldSpawn : MonoBehaviour
{
    public GameObject MyCaveObject;
    public UnityScript.Lang.Array MyArray = new UnityScript.Lang.Array();
    public float Speed = 0f;
    public float StartTime = 0f;
    public float TimeBetweenSpawns = 0f;
    public bool Started = false;
    private int index = 0;
    public bool StopBool = false;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Started && !StopBool)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Speed * Time.deltaTime);
        }
    }

    public virtual void StartMoving()
    {
        // Generate first runs after StartTime seconds, then every TimeBetweenSpawns seconds.
        InvokeRepeating("Generate", StartTime, TimeBetweenSpawns);
        Started = true;
    }

    public virtual void Stop()
    {
        StopBool = true;
    }

    public virtual void Generate()
    {
        if (!StopBool)
        {
            for (int x = 0; x < 1; x++)
            {
                GameObject instance = (GameObject)Instantiate(MyCaveObject, new Vector3(0, 2, 77.5F), Quaternion.identity);
                // Parenting makes each cave piece scroll with this object, and MyArray keeps every
                // spawned instance.
                instance.transform.parent = transform;
                MyArray.Add(instance);
            }
        }
    }

    public new virtual void Main()
    {
    }
}
