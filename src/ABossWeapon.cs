/*
 * Base for a boss weapon: Use starts a firing sequence and receives a completion callback,
 * Interrupt aborts it, and Start caches the Animator that subclasses trigger.
 */
using UnityEngine;

public abstract class ABossWeapon : MonoBehaviour
{
    public bool OnGroundOnly;

    public abstract void Use(System.Action after);

    public abstract void Interrupt();

    protected Animator Animator;

    protected void Start()
    {
        Animator = GetComponent<Animator>();   
    }

    /// <summary>
    /// Reads the sprite's bounds in its local space, so this is the bottom edge's offset from the
    /// weapon's pivot.
    /// </summary>
    public virtual float Height()
    {
        return GetComponent<SpriteRenderer>().sprite.bounds.min.y;
    }
}
