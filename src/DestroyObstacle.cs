/*
 * Destroys its game object when a trigger collider tagged Destroy_Obstacle enters it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public partial class DestroyObstacle : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The tag comparison is exact and case-sensitive, so colliders with any other tag are
        // ignored.
        if (other.gameObject.tag == "Destroy_Obstacle")
        {
            Destroy(gameObject);
        }
    }

    public new virtual void Main()
    {
    }
}
