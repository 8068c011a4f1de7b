/*
 * Water form with only the shared enable and disable steps; it can always be enabled.
 */
using UnityEngine;

public class WaterElement : BaseElement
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
}
