/*
 * File: Enables detection of a hit on the barrel of the gun alone. Needed to give a wobble
 * effect to the gun barrel and to detect player hit on this object
*/
using UnityEngine;


public class GunBarrel : MonoBehaviour
{
    // Reference to the parent gameobject
    public GameObject parent;


    // On collistion with this object of a castle (friendly bullet), trigger collisionmethod in parent gameobject
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The barrel has its own collider, so hits on it are forwarded to the parent
        // AirstripStructures and counted there.
        parent.GetComponent<AirstripStructures>().OnTriggerFromChild2D(collision);
    }

    // Kill this gameobject and the corresponding parent and child (barrel) aswell
    public void killObject()
    {
        // Killing the barrel kills through the parent, so the parent and barrel are removed
        // together.
        parent.GetComponent<AirstripStructures>().killObject();
        
    }
}
