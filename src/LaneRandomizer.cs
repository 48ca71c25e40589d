/*
 * On start, puts the object in one of three equally likely lanes at x = -0.75, 0 or 0.75, leaving
 * y and z as they were.
 */
using UnityEngine;


[System.Serializable]
public class LaneRandomizer : MonoBehaviour {
public int myint;
	
// Use this for initialization
	public void Start () {

        // Yields 1 to 3, since the upper bound 4 is excluded.
        myint = Random.Range(1, 4);
        if (myint == 1) transform.position = new Vector3(-0.75f, transform.position.y, transform.position.z);
        if (myint == 2) transform.position = new Vector3(0.0f, transform.position.y, transform.position.z);
        if (myint == 3) transform.position = new Vector3(0.75f, transform.position.y, transform.position.z);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
