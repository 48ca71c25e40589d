/*
 * On start, puts the object in a random lane x of -1, 0 or 1 and turns it to a random whole-degree
 * yaw from 0 to 359.
 */
using UnityEngine;


[System.Serializable]
public class CubePosition : MonoBehaviour {

    public void Start () {
        transform.position = new Vector3(Random.Range(-1, 2), transform.position.y, transform.position.z);
        transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
	}
	
	public void Update () {
	
	}
}
