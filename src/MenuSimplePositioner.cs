/*
 * Slides a full-size UI panel on and off screen along one axis by moving its RectTransform
 * offsets. Start measures the menu canvas, parks the panel one canvas width or height off screen
 * on the side given by MoveAnimation, then animates it in or out according to IsVisible. Show and
 * Hide flip IsVisible and restart the Move coroutine, which steps the offsets each frame toward
 * zero when visible or toward the parked value when hidden. ShowNow jumps straight to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuSimplePositioner : MonoBehaviour
{
    public enum MoveDirection
    {
        Down,
        Up,
        Left,
        Right
    }

    public MoveDirection MoveAnimation;
    public bool IsVisible;
    public RectTransform MenuCanvasTransform;
    public float AnimTime;

    private float _height, _width;
    private RectTransform _rectTransform;
    private float _target;

    private void Awake()
    {
        // This is null when the object has no RectTransform, and Start turns that case into an
        // exception.
        _rectTransform = transform as RectTransform;
    }

    private void Start()
    {
        if (_rectTransform == null)
        {
            throw new System.NullReferenceException(GetType().Name + " is designed to work with UI elements");
        }
        _width = MenuCanvasTransform.rect.width;
        _height = MenuCanvasTransform.rect.height;
        switch (MoveAnimation)
        {
            // Up parks the panel one height below the canvas so it rises into view. Down parks it
            // above, Right parks it to the left, and Left parks it to the right.
            case MoveDirection.Up:
                _rectTransform.offsetMin = new Vector2(_rectTransform.offsetMin.x, -_height);
                _rectTransform.offsetMax = new Vector2(_rectTransform.offsetMax.x, -_height);
                break;
            case MoveDirection.Down:
                _rectTransform.offsetMin = new Vector2(_rectTransform.offsetMin.x, _height);
                _rectTransform.offsetMax = new Vector2(_rectTransform.offsetMax.x, _height);
                break;
            case MoveDirection.Right:
                _rectTransform.offsetMin = new Vector2(-_width, _rectTransform.offsetMin.y);
                _rectTransform.offsetMax = new Vector2(-_width, _rectTransform.offsetMax.y);
                break;
            case MoveDirection.Left:
                _rectTransform.offsetMin = new Vector2(_width, _rectTransform.offsetMin.y);
                _rectTransform.offsetMax = new Vector2(_width, _rectTransform.offsetMax.y);
                break;
        }

        if (IsVisible)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Show()
    {
        // Stopping the running slide first lets a reversal continue from the panel's current
        // position instead of competing with another coroutine.
        StopAllCoroutines();
        IsVisible = true;
        StartCoroutine("Move");
    }
    public void ShowNow()
    {
        StopAllCoroutines();
        IsVisible = true;
        _target = 0f;
        var targetOffset = GetTargetVector(_target);
        SetOffset(targetOffset);
    }

    public void Hide()
    {
        StopAllCoroutines();
        IsVisible = false;
        StartCoroutine("Move");
    }

    public IEnumerator Move()
    {
        // Waits in case a slide starts before Awake has cached the RectTransform.
        while (_rectTransform == null)
        {
            yield return null;
        }

        _target = GetTargetOffset();
        var targetOffset = GetTargetVector(_target);
        // Speed covers the whole canvas span in AnimTime seconds. For example, a height of 1080
        // and an AnimTime of 0.5 give 2160 units per second, so a full slide takes half a second.
        var speed = GetSpeed();

        while (!TargetReached())
        {
            // MoveTowards never overshoots, so the loop ends once offsetMin lands on the target
            // within the TargetReached tolerance.
            var newtargetOffset =
                        Vector2.MoveTowards(_rectTransform.offsetMin, targetOffset, (speed * Time.deltaTime));
            SetOffset(newtargetOffset);

            yield return null;
        }
    }

    private bool TargetReached()
    {
        switch (MoveAnimation)
        {
            case MoveDirection.Down:
            case MoveDirection.Up:
                return System.Math.Abs(_rectTransform.offsetMin.y - _target) < 0.0001f;
            case MoveDirection.Left:
            case MoveDirection.Right:
                return System.Math.Abs(_rectTransform.offsetMin.x - _target) < 0.0001f;
        }
        return true;
    }

    /// <summary>
    /// Hidden targets equal the positions Start parks the panel at, so hiding sends the panel back
    /// to the side it came from; the visible target is zero.
    /// </summary>
    private float GetTargetOffset()
    {
        if (!IsVisible)
        {
            switch (MoveAnimation)
            {
                case MoveDirection.Down:
                    return _height;
                case MoveDirection.Up:
                    return -_height;
                case MoveDirection.Left:
                    return _width;
                case MoveDirection.Right:
                    return -_width;
            }
        }
        return 0f;
    }

    private Vector2 GetTargetVector(float target)
    {
        // The off-axis component is copied from offsetMin so the slide leaves that axis alone.
        if (MoveAnimation == MoveDirection.Down || MoveAnimation == MoveDirection.Up)
        {
            return new Vector2(_rectTransform.offsetMin.x, target);
        }
        else if (MoveAnimation == MoveDirection.Left || MoveAnimation == MoveDirection.Right)
        {
            return new Vector2(target, _rectTransform.offsetMin.y);
        }

        return new Vector2();
    }

    private float GetSpeed()
    {
        if (MoveAnimation == MoveDirection.Down || MoveAnimation == MoveDirection.Up)
        {
            return _height / AnimTime;
        }
        else if (MoveAnimation == MoveDirection.Left || MoveAnimation == MoveDirection.Right)
        {
            return _width / AnimTime;
        }

        return 0;
    }

    /// <summary>
    /// Both corners get the same vector. This assumes a panel stretched over its parent with equal
    /// offsets, so the whole rect shifts without resizing.
    /// </summary>
    private void SetOffset(Vector2 newtargetOffset)
    {
        _rectTransform.offsetMin = newtargetOffset;
        _rectTransform.offsetMax = newtargetOffset;
    }
}
