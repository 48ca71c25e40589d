/*
 * On start, moves the object to one of three lanes at x = -1, 1 or 0, keeping its y and z.
 */
using UnityEngine;


[System.Serializable]
public class BoxesPosition : MonoBehaviour {
public int RandomInt;
	public void Start () {
        // The int overload of Random.Range excludes its upper bound, so this gives 1, 2 or 3 and
        // exactly one branch below runs.
        RandomInt = Random.Range(1, 4);
        if (RandomInt == 1) transform.position = new Vector3(-1, transform.position.y, transform.position.z);
        if (RandomInt == 2) transform.position = new Vector3(1, transform.position.y, transform.position.z);
        if (RandomInt == 3) transform.position = new Vector3(0, transform.position.y, transform.position.z);
	}
	
	public void Update () {
	
	}
}
