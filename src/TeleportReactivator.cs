/*
 * Turns a teleporter's collider off right after it sends something. It turns the collider back on
 * once that object is at least activationDistance away or gone. The first two physics steps after
 * a teleport are skipped before any distance check.
 */
using UnityEngine;

public class TeleportReactivator : MonoBehaviour
{
    [SerializeField] private Collider col;
    [SerializeField] private float activationDistance = 1f;

    private int delayFrames = 2;
    private Transform _teleportedObject;

    public void OnTeleport(Transform teleportedObject)
    {
        delayFrames = 2;
        _teleportedObject = teleportedObject; 

        // FixedUpdate only runs while the component is enabled, so it stays idle between
        // teleports.
        enabled = true;
        col.enabled = false;
    }

    public void Reactivate()
    {
        _teleportedObject = null;    
        
        enabled = false;
        col.enabled = true;
    }
   
    private void FixedUpdate()
    {
        if (delayFrames > 0)
        {
            delayFrames--;
            return;
        }


        if (_teleportedObject == null)
        {
            Reactivate();
            return;
        }

        // With activationDistance 1, an object 0.8 away keeps the collider off, and one 1.0 away
        // turns it on.
        if (Vector3.Distance(_teleportedObject.position, transform.position) >= activationDistance)
        {
            Reactivate();
            return;

        }
    }
}
