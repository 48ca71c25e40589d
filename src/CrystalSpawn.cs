/*
 * Once StartMoving is called, slides itself toward negative z at Speed each frame and repeatedly
 * spawns crystal copies as its children. Stop halts both; Generate keeps being invoked afterwards
 * but does nothing once StopBool is set.
 */
using UnityEngine;


[System.Serializable]
public class CrystalSpawn : MonoBehaviour {
public GameObject MyCrystalObject;
private int index = 0;
public UnityScript.Lang.Array MyArray = new UnityScript.Lang.Array();

public float Speed;
public float StartTime;
public float TimeBetweenSpawns;
public bool Started;
public bool StopBool;


public void Start () { 
}

public void Update () {
    if(Started && !StopBool)
    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Speed * Time.deltaTime);
}
public void StartMoving()
{
    // Generate first runs after StartTime seconds, then every TimeBetweenSpawns seconds.
    InvokeRepeating("Generate", StartTime, TimeBetweenSpawns);
    Started = true;
}
public void Stop()
{
StopBool = true;
}
public void Generate()
{
if(!StopBool)
{
// About a 30% chance per call; the loop body runs once, making one crystal at (0, 2, 77.5)
// parented here so it moves along with this object.
if(Random.value > 0.70f)
     for(int x = 0; x < 1; x++)
     {

     GameObject instance = (GameObject)Instantiate(MyCrystalObject, new Vector3(0, 2, 77.5f), Quaternion.identity);
     instance.transform.parent = transform;
     MyArray.Add(instance);
     }
     }
}
}
