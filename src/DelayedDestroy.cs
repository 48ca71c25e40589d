/*
 * Destroys its game object once time seconds have passed after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public partial class DelayedDestroy : MonoBehaviour
{
    public float time = 0f;
    public virtual IEnumerator Start()
    {
        // Start returns IEnumerator, so Unity runs it as a coroutine and this wait pauses only
        // this object.
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    public virtual void Update()
    {
    }

    public new virtual void Main()
    {
    }
}
