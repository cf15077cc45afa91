/*
 * Base for step actions; both hooks default to doing nothing.
 */
using UnityEngine;

public abstract class WorkStep : MonoBehaviour
{
    public virtual void WorkStepIn()
    {
    }

    public virtual void WorkStepOut()
    {
    }
}
