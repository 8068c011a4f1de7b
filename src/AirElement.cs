/*
 * Air form of the player bubble. While the bubble is off the ground, each frame pushes its
 * rigidbody upward. While it stays inside a water-layer trigger, it adds a much stronger upward
 * push.
 */
using UnityEngine;

public class AirElement : BaseElement
{
    [SerializeField] private float airFloat = 100f;
    [SerializeField] private float underwaterFloat = 1000f;

    public override bool CanBeEnabled()
    {
        return true;
    }
    
    public override void EnableElement()
    {
        base.EnableElement();
    }
    
    public override void DisableElement()
    {
        base.DisableElement();
    }

    private void Update()
    {
        if (!playerBubble.IsGrounded)
        {
            // Scaling by deltaTime keeps the lift per second near airFloat at any frame rate.
            playerBubble.Rb.AddForce(Vector3.up * Time.deltaTime * airFloat);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 4) // Water layer
        {
            playerBubble.Rb.AddForce(Vector3.up * Time.deltaTime * underwaterFloat);
            return;
        }
    }
}
