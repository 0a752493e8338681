/*
 * Kill_Colliders disables the colliders on this object and on its active children.
 */
using UnityEngine;

public class Enemy_FrontView : MonoBehaviour {

    public void Kill_Colliders()
    {
        foreach (Collider C in this.gameObject.GetComponentsInChildren<Collider>())
        {
            C.enabled = false;
        }
    }
}
