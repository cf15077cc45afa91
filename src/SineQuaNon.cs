/*
 * Base for components that answer one yes-or-no condition through Query.
 */
using UnityEngine;

public abstract class SineQuaNon : MonoBehaviour
{
    public abstract bool Query();
}
