/*
 * A collectable that is only taken once the collector holds a key whose id equals this door's
 * event value, for example key 3 for value 3.
 */
using UnityEngine;

public class LockedDoor : Collectable
{
    protected override bool CollectAvailable(Collector collector)
    {
        foreach (int key in collector.Keys)
        {
            if(key == CollectEvent.Value)
            {
                return true;
            }
        }

        return false;
    }
}
