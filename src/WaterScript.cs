using UnityEngine;

public class WaterScript : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.5F;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Driven by Time.time, so the scrolling freezes while timeScale is 0.
        float offset = Time.time * scrollSpeed;
        // Accessing .material gives this renderer its own material instance.
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
