/*
 * On start, shifts the object to x = -1.75 or x = 2.7 with equal chance, keeping y and z.
 */
using UnityEngine;


[System.Serializable]
public class CrystalPosition : MonoBehaviour {
public int myint;
	
	public void Start () {

        // Range(1, 3) returns only 1 or 2.
        myint = Random.Range(1, 3);
        if (myint == 1) 
        transform.position = new Vector3(-1.75f, transform.position.y, transform.position.z);
        if (myint == 2) 
        transform.position = new Vector3(2.7f, transform.position.y, transform.position.z);
	}
	
	public void Update () {
	
	}
}
