/*
 * Base for components that, in Awake, test a subclass condition and, when it holds, hide this
 * object, disable its Selectable, disable it and overlay a sprite, or run a subclass hook. Before
 * acting, it caches every Selectable in a static array shared by all instances, refilling the
 * array when it is empty or any cached entry was destroyed. Hiding or disabling a Selectable
 * rewires its neighbours' navigation to skip it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class SpecificFeature : MonoBehaviour
{
    public enum Actions
    {
        None,
        Deactivate,
        DisableSelection,
        DisableSelectionWithGraphic,
        SpecificAction
    }

    public Sprite DisabledSprite;
    public Actions WhatToDo;
    static Selectable[] _allSelectables;

    protected abstract bool CheckCondition();

    void Awake()
    {
        if (CheckCondition())
        {
            // Destroyed Unity objects compare equal to null, so a scene change triggers a fresh
            // search; FindObjectsOfType returns only active objects.
            if (_allSelectables == null || _allSelectables.Any(x => x == null))
                _allSelectables = FindObjectsOfType<Selectable>();

            // Actions.None matches no case and leaves the object untouched.
            switch (WhatToDo)
            {
                case Actions.Deactivate:
                    Deactivate();
                    break;
                case Actions.DisableSelection:
                    DisableSelectable();
                    break;
                case Actions.DisableSelectionWithGraphic:
                    DisableSelectableWithGraphic();
                    break;
                case Actions.SpecificAction:
                    SpecificAction();
                    break;
            }
        }
    }

    void Deactivate()
    {
        var comp = gameObject.GetComponent<Selectable>();
        if (comp != null)
            FixNavigation(comp);

        gameObject.SetActive(false);
    }

    void DisableSelectable()
    {
        var comp = gameObject.GetComponent<Selectable>();
        if (comp != null)
        {
            comp.enabled = false;
            FixNavigation(comp);
        }
    }

    void DisableSelectableWithGraphic()
    {
        DisableSelectable();
        var obj = new GameObject {name = "VersionDisabled"};
        var img = obj.AddComponent<Image>();
        img.sprite = DisabledSprite;
        img.preserveAspect = true;
        img.transform.SetParent(transform);
        var r = img.transform as RectTransform;
        if (r != null)
        {
            // Stretches the overlay over the parent's rect, inset by 5% of its size on each side,
            // with zero offsets and unit scale.
            r.anchorMin = new Vector2(0.05f, 0.05f);
            r.anchorMax = new Vector2(0.95f, 0.95f);
            r.offsetMin = Vector2.zero;
            r.offsetMax = Vector2.zero;
            r.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// For every cached Selectable whose left, right, up or down link points at the removed one,
    /// copies the removed one's link in that direction, so A→B→C to the right becomes A→C.
    /// </summary>
    void FixNavigation(Selectable selectable)
    {
        foreach (var element in _allSelectables)
        {
            var n = element.navigation;
            if (element.navigation.selectOnLeft == selectable)
                n.selectOnLeft = selectable.navigation.selectOnLeft;
            if (element.navigation.selectOnRight == selectable)
                n.selectOnRight = selectable.navigation.selectOnRight;
            if (element.navigation.selectOnUp == selectable)
                n.selectOnUp = selectable.navigation.selectOnUp;
            if (element.navigation.selectOnDown == selectable)
                n.selectOnDown = selectable.navigation.selectOnDown;

            // Navigation is a struct, so the edited copy must be assigned back for the changes to
            // take effect.
            element.navigation = n;
        }
    }

    protected virtual void SpecificAction()
    {
    }
}
