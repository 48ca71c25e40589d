/*
 * Scrolls the object toward negative z at Speed units per second and spawns random obstacles as
 * its children. StartMoving schedules Generate to repeat and turns on the motion. Stop freezes the
 * motion and makes later Generate calls do nothing without cancelling them. Each spawn is kept in
 * MyArray.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public partial class MapGeneration : MonoBehaviour
{
    public GameObject[] MyObstacles;
    public UnityScript.Lang.Array MyArray = new UnityScript.Lang.Array();
    public float Speed = 0f;
    public float StartTime = 0f;
    public float TimeBetweenSpawns = 0f;
    public bool StopBool = false;
    public bool Started = false;
    private int index = 0;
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
                // Integer Range excludes its maximum, so every prefab index can be drawn.
                index = UnityEngine.Random.Range(0, MyObstacles.Length);
                GameObject instance = (GameObject)Instantiate(MyObstacles[index], new Vector3(0, 2, 75), Quaternion.identity);
                // Parenting makes the spawned obstacle move with this object as it scrolls along
                // z.
                instance.transform.parent = transform;
                MyArray.Add(instance);
            }
        }
    }

    public new virtual void Main()
    {
    }
}
