/*
 * Scrolls a RawImage's texture by shifting its uvRect offset x,y units per second while keeping
 * its size.
 */
using UnityEngine;
using UnityEngine.UI;


public class Scroller : MonoBehaviour
{
    [SerializeField] private RawImage rawImage;
    [SerializeField] private float x;
    [SerializeField] private float y;
    void Update()
    {
        rawImage.uvRect = new Rect(rawImage.uvRect.position + new Vector2(x, y) * Time.deltaTime, rawImage.uvRect.size);
    }
}
