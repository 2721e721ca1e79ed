/*
 * Scrolls this object's main texture sideways by moving its horizontal offset a little every
 * frame.
 */
using UnityEngine;

public class BackGroundMover : MonoBehaviour
{
    Renderer rend;
    float offset;
    float rotate;
    public float scrollSpeed = 0.0001f;

    private float scrollSpeed2 = 0.5f;

    void Update()
    {
        // At 0.5 / 10 the offset grows by 0.05 texture widths per second, about 0.0008 per frame
        // at 60 frames per second.
        offset += (Time.deltaTime * scrollSpeed2) / 10.0f;
        gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
    void Start()
    {
        rend = GetComponent<Renderer>();
        InvokeRepeating("MyMethodRepeat", 0.2f, 0.1f);

    }

    void MyMethodRepeat()
    {

    }



}
