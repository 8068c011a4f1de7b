/*
 * Central player state. It owns the list of element forms, the rigidbody and collider they act on,
 * and the active form. Number keys 1 to 4 request fire, water, air and ice. A request walks the
 * list and switches to the first form of that type whose CanBeEnabled allows it, disabling the
 * previous form first and playing a transformation sound. IsGrounded is written each frame by the
 * movement component and read by the forms.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerBubble : MonoBehaviour
{
    [SerializeField] private List<BaseElement> elements = new List<BaseElement>();
    [SerializeField] private Rigidbody rb;
    [SerializeField] private Collider col;

    [SerializeField] private BaseElement currentElement;

    [Header("Sound Effects")]
    public AudioClip transformationSound;

    public BaseElement CurrentElement => currentElement;
    public Rigidbody Rb => rb;
    public bool IsGrounded { get; set; } = true;
    public Collider Col => col;
    public ElementType inputElement;

    void Start()
    {
        // Only the preassigned form is enabled here; Start does not disable the others.
        currentElement.EnableElement();
    }

    void Update()
    {
        HandleInput();
    }

    private void HandleInput()
    {
        // The else-if chain allows at most one switch per frame, and the lowest pressed digit
        // wins.
        if (Keyboard.current.digit1Key.wasPressedThisFrame)
        {
            TryActivateElement(ElementType.fireElement);
        }
        else if (Keyboard.current.digit2Key.wasPressedThisFrame)
        {
            TryActivateElement(ElementType.waterElement);
        }
        else if (Keyboard.current.digit3Key.wasPressedThisFrame)
        {
            TryActivateElement(ElementType.airElement);
        }
        else if (Keyboard.current.digit4Key.wasPressedThisFrame)
        {
            TryActivateElement(ElementType.iceElement);
        }
    }

    public bool TryActivateElement(ElementType elementType)
    {
        foreach (var element in elements)
        {
            if (elementType == element.ElementType)
            {
                if (ActivateElement(element))
                    return true;
            }
        }

        return false;
    }

    public void ForceActivateElement(ElementType elementType)
    {
        foreach (var element in elements)
        {
            if (elementType == element.ElementType)
            {
                // There is no return after a match, so every list entry of that type is activated
                // in turn, and the last one ends up current.
                ActivateElement(element, true);
            }
        }
    }

    private bool ActivateElement(BaseElement element, bool force = false)
    {
        if (!force)
        {
            if (!element.CanBeEnabled())
            {
                return false;
            }
        }


        // Disable runs before enable, so reselecting the current form leaves it active and its UI
        // slot on.
        currentElement?.DisableElement();
        element.EnableElement();
        currentElement = element;
        AudioManager.Instance.PlaySound(transform.position, transformationSound);
        return true;
    }


    [ContextMenu("Change element")]
    public void DebugChangeElement()
    {
        if (TryActivateElement(inputElement))
        {
            Debug.Log("Element changed");
            return;
        }

        Debug.Log("Failed to change element");
    }
}
