/*
 * Returns the player to the last safe position. Each physics step it probes straight down from
 * four points one unit around the rigidbody, and it saves the current position only if all four
 * hit the safe layer within checkDistance. Falling below deathDepth, or any probe hitting the
 * death layer, puts the body back at the saved spot with motion and rotation cleared.
 */
using UnityEngine;

public class ReturnToPlatform : MonoBehaviour
{
    [SerializeField] private Rigidbody rootRigidbody;
    [SerializeField] private LayerMask safeMask;
    [SerializeField] private LayerMask deathMask;
    [SerializeField] private float checkDistance = 1f;
    [SerializeField] private float deathDepth = -200;

    /// <summary>
    /// Stays at the world origin until a safe position is recorded.
    /// </summary>
    private Vector3 safeSpot = Vector3.zero;



    void FixedUpdate()
    {

        if (rootRigidbody.transform.position.y < deathDepth)
        {
            ReturnToSafety();
        }


        // The first failed probe stops the step, so the saved spot only moves when all four
        // succeed.
        if (!CheckSafety(rootRigidbody.transform.position + Vector3.left))
            return;
        if (!CheckSafety(rootRigidbody.transform.position + Vector3.right))
            return;
        if (!CheckSafety(rootRigidbody.transform.position + Vector3.forward))
            return;
        if (!CheckSafety(rootRigidbody.transform.position + Vector3.back))
            return;

        safeSpot = rootRigidbody.transform.position;
    }

    private bool CheckSafety(Vector3 origin)
    {
        // Death is checked before safety, so a point above both layers counts as deadly.
        if (Physics.Raycast(origin, Vector3.down, out var hitInfo, checkDistance, deathMask))
        {
            ReturnToSafety();
            return false;
        }


        if (Physics.Raycast(origin, Vector3.down, out hitInfo, checkDistance, safeMask))
        {
            return true;
        }

        
        return false;
    }



    public void ReturnToSafety()
    {
        rootRigidbody.angularVelocity = Vector3.zero;
        rootRigidbody.linearVelocity = Vector3.zero;
        rootRigidbody.transform.root.eulerAngles = Vector3.zero;
        rootRigidbody.transform.position = safeSpot;
    }
}
