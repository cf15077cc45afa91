/*
 * Briefly swaps every child sprite to FlashingMaterial each time the TakeHits component on the
 * same object reports a hit, then puts the original material back after FlashDuration.
 */
using UnityEngine;

[RequireComponent(typeof(TakeHits))]
public class Flashing : MonoBehaviour
{

    /// <summary>
    /// One thirtieth of a second.
    /// </summary>
    private const float FlashDuration = 1f/30;

    public Material FlashingMaterial;
    private Material _originalMaterial;
    private SpriteRenderer[] _sprites;
    private TakeHits _flashTrigger;

    // Use this for initialization
    private void Awake()
    {
        _sprites = GetComponentsInChildren<SpriteRenderer>();
        _flashTrigger = GetComponent<TakeHits>();

        // Every sprite is restored to this first sprite's material, whatever material it had
        // before.
        _originalMaterial = _sprites[0].material;

        _flashTrigger.OnTouched += Flash;
    }

    private void Flash(float damage, bool wasKilled)
    {
        if(_sprites == null)
            return;

        // Coroutines cannot start on an inactive GameObject, so a hit on an inactive object does
        // not flash.
        if(!gameObject.activeSelf)
            return;

        StartCoroutine(DoFlash());
    }

    private System.Collections.IEnumerator DoFlash()
    {
        foreach (var sprite in _sprites)
        {
            sprite.material = FlashingMaterial;            
        }
        
        yield return new WaitForSeconds(FlashDuration);

        foreach (var sprite in _sprites)
        {
            sprite.material = _originalMaterial;
        }
    }

    void OnDestroy()
    {
        if(_flashTrigger != null)
            _flashTrigger.OnTouched -= Flash;
    }
}
