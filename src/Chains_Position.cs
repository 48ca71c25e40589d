/*
 * On start, places the object at one of two side positions picked at random, rotated to face
 * opposite ways.
 */
using UnityEngine;


[System.Serializable]
public class Chains_Position : MonoBehaviour {
public int myint;

	public void Start () {
        // Gives 1 or 2 because the upper bound is excluded; the left case also shifts z by +0.3
        // while the right case keeps z.
        myint = Random.Range(1, 3);

        if (myint == 1) {
            transform.position = new Vector3(-1.5121f, transform.position.y, transform.position.z + 0.3f);
            transform.rotation = Quaternion.Euler(0, -90, 90);
        }
        if (myint == 2)
        {
            transform.position = new Vector3(1.5121f, transform.position.y, transform.position.z);
            transform.rotation = Quaternion.Euler(0, 90, 90);
        }
	}

	public void Update () {

	}
}
