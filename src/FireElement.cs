/*
 * Fire form. Touching a Burnable sets it burning, and entering a water-layer trigger switches the
 * bubble to air form without checking CanBeEnabled.
 */
using UnityEngine;

public class FireElement : BaseElement
{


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

    private void OnTriggerEnter(Collider other)
    {
        Burnable  burnable = other.GetComponent<Burnable>();
        // A burnable object is handled first, so it never reaches the water check.
        if (burnable!= null)
        {
            burnable.Burn();
            return;
        }

        if (other.gameObject.layer == 4) // Water layer
        {
            playerBubble.ForceActivateElement(ElementType.airElement);
            return;
        }
    }
}
