/*
 * Shared base for the player bubble's element forms. Each form is a GameObject that is shown when
 * enabled and hidden when disabled. Enabling a form also moves the bubble's collider to that
 * form's physics layer and lights its UI slot.
 */
using UnityEngine;

public enum ElementType
{
    waterElement = 1,
    fireElement,
    airElement,
    iceElement
}

public abstract class BaseElement : MonoBehaviour
{
    
    [SerializeField] protected PlayerBubble playerBubble;
    [SerializeField] protected ElementType elementType;
    /// <summary>
    /// Layer given to the player's collider while this element is active.
    /// </summary>
    [SerializeField] protected int colliderLayer = 10;
    public ElementType ElementType { get => elementType; }

    protected virtual void Start()
    {
        
    }

    public abstract bool CanBeEnabled();
    
    public virtual void EnableElement()
    {
        playerBubble.Col.gameObject.layer = colliderLayer;
        gameObject.SetActive(true);
       // Enum values start at 1, so subtracting 1 gives a zero-based UI slot; for example
       // waterElement (1) becomes slot 0.
       UiManager.instance?.EnableElement((int) ElementType - 1);
        
    }
    
    public virtual void DisableElement()
    {
       gameObject.SetActive(false);
       UiManager.instance?.DisableElement((int) ElementType - 1);
    }
}
