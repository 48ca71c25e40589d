/*
 * At start, puts the object on one side at random: either x at 0.5 with a half-turn about y, or x
 * at -0.5 with no rotation, keeping y and z.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public partial class HalfCubePosition : MonoBehaviour
{
    public int RandomInt = 0;
    public virtual void Start()
    {
        // Integer Range excludes its maximum, so this yields only 1 or 2, each equally likely.
        RandomInt = UnityEngine.Random.Range(1, 3);
        if (RandomInt == 1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
            transform.position = new Vector3(0.5F, transform.position.y, transform.position.z);
        }
        if (RandomInt == 2)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.position = new Vector3(-0.5F, transform.position.y, transform.position.z);
        }
    }

    public virtual void Update()
    {
    }

    public new virtual void Main()
    {
    }
}
