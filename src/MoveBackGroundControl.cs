using UnityEngine;

/// <summary>
/// Scrolls a material's texture horizontally in proportion to how far the main camera moved, which
/// gives a parallax background.
/// </summary>
public class MoveBackGroundControl : MonoBehaviour
{
    public Material mar;
    public float speed;

    private Vector3 LastPos;
    public Renderer ren;
    public string layerid;
    public int oderid;
    /// <summary>
    /// Sets the renderer's sorting layer and order only when a renderer is assigned.
    /// </summary>
    void Start()
    {

        LastPos = Camera.main.transform.position;
        if (ren != null)
        {
            ren.sortingLayerName = layerid;
            ren.sortingOrder = oderid;
        }
    }
    void LateUpdate()
    {
        if (LastPos != Camera.main.transform.position)
        {
            // The offset change is the camera's x movement times speed, so a larger speed scrolls
            // the texture faster.
            mar.mainTextureOffset += new Vector2((Camera.main.transform.position.x - LastPos.x) * speed, 0.0f);

            // Snaps the offset back to 0 once it reaches ±1, which keeps the value small. This
            // relies on the texture tiling so the jump can't be seen. Any part of the step beyond
            // 1 is dropped.
            if (Mathf.Abs(mar.mainTextureOffset.x) >= 1)
            {
                mar.mainTextureOffset = new Vector2(0, 0);
            }

            LastPos = Camera.main.transform.position;
        }
    }
}
