/*
 * GraphicRaycaster whose priority when raycast results are sorted comes from the serialized
 * SortOrder field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldRaycaster : GraphicRaycaster
{
    [SerializeField] int SortOrder;

    public override int sortOrderPriority
    {
        get { return SortOrder; }
    }
}
