/*
 * Turns the object to face the main camera every frame, but only while it is visible, because
 * becoming invisible disables the component.
 */
using System;
using UnityEngine;
 
[Serializable]
public class FuelCellGlowLookAt : MonoBehaviour {
    public FuelCellGlowLookAt() {
    }

    public virtual void Update()
    {
        transform.LookAt(Camera.main.transform);
    }

    public virtual void OnBecameVisible()
    {
        enabled = true;
    }

    public virtual void OnBecameInvisible()
    {
        enabled = false;
    }
}
