/*
 * Places the object at a fraction of the screen through the main camera, e.g. 0.5 and 0.5 for the
 * centre, keeping its own z; done at Start and, if OnUpdate is set, every frame.
 */
using UnityEngine;

public class RelScreenPosition : MonoBehaviour
{
    public float RelWidth;
    public float RelHeight;
    public bool OnUpdate;

    void Start()
    {
        Replace();
    }

    void Update()
    {
        if (OnUpdate)
            Replace();
    }

    void Replace()
    {
        var v = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * RelWidth, Screen.height * RelHeight));
        v.z = transform.position.z;
        transform.position = v;
    }
}
