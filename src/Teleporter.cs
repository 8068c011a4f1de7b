/*
 * Trigger that moves any entering object with a rigidbody to a destination: the target transform's
 * position, or a fixed location when no transform is set. Before the move, velocity, spin and the
 * root's rotation are cleared. Afterwards, listeners get the entering collider's transform.
 */
using UnityEngine;
using UnityEngine.Events;

public class Teleporter : MonoBehaviour
{
    [SerializeField] private Transform _targetTransform;
    [SerializeField] private Vector3 _targetLocation;

    
    [Tooltip("Passes the transform of the teleported object")]
    [SerializeField] private UnityEvent<Transform> OnTeleport;

    public Transform TargetTransform{
        get {
            return _targetTransform;
        }
        private set {
            _targetTransform = value;
        }
    }

    public Vector3 TargetLocation
    {
        get
        {
            return _targetLocation;
        }
        private set
        {
            _targetLocation = value;
        }
    }

    /// <summary>
    /// The transform takes priority, so a set transform makes TargetLocation ignored.
    /// </summary>
    public Vector3 GetTeleportationLocation()
    {
        if (TargetTransform != null)
        {
            return TargetTransform.position;
        }
        
       return TargetLocation;
    }

    /// <summary>
    /// By default the other target is cleared; for example SetTargetTransform(t) also zeroes
    /// TargetLocation.
    /// </summary>
    public void SetTargetTransform(Transform target, bool resetTargetLocation= true){
        if(resetTargetLocation){
            TargetLocation = Vector3.zero;
        }

        TargetTransform = target;
    }

    /// <summary>
    /// Clearing the transform is what lets the new location take effect, since the transform wins
    /// when both are set.
    /// </summary>
    public void SetTargetLocation(Vector3 target, bool resetTargetTransform = true){
        if(resetTargetTransform){
            TargetTransform = null;
        }

        TargetLocation = target;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.attachedRigidbody == null){
            return;
        }

        other.attachedRigidbody.angularVelocity = Vector3.zero;
        other.attachedRigidbody.linearVelocity = Vector3.zero;
        other.attachedRigidbody.transform.root.eulerAngles = Vector3.zero;
        // The whole root is moved, not only the rigidbody's object, so its children come along.
        other.attachedRigidbody.transform.root.position = GetTeleportationLocation();

        // This is the collider's own transform, which may be a child of the moved root.
        OnTeleport?.Invoke(other.transform);
    }
}
