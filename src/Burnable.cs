/*
 * Marks an object that reacts once to fire; after the first Burn, later calls do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class Burnable : MonoBehaviour
{
    [SerializeField] private UnityEvent OnBurn;
    private bool isBurning = false;

    public void Burn()
    {
        if (isBurning)
            return;

        isBurning = true;

        OnBurn?.Invoke();

    }
}
