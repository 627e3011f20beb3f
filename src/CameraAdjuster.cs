/*
 * Sets the camera's vertical field of view so the table's full width fills the screen, and
 * recomputes it whenever the screen size changes.
 */
using UnityEngine;

public class CameraAdjuster : MonoBehaviour
{
    public Camera   m_Camera;
    public Renderer m_TableRenderer;

    private int     m_Width;
    private int     m_Height;

    // Use this for initialization
    void Start()
    {
        adjustCamera();
    }

    void adjustCamera()
    {
        float screenRatio = ( float ) Screen.width / ( float ) Screen.height;
        float tableWidth = m_TableRenderer.bounds.size.x;
        // Visible height that matches the table width at this aspect ratio; a table 16 wide on a
        // 16:9 screen gives 9.
        float tableHeight = tableWidth / screenRatio;
        // Vertical FOV is 2·atan(half height / distance), with the camera's y position taken as
        // the distance to the table.
        m_Camera.fieldOfView = 2.0f * Mathf.Atan(tableHeight*0.5f/m_Camera.transform.position.y) * Mathf.Rad2Deg;
        m_Width = Screen.width;
        m_Height = Screen.height;
    }

    void FixedUpdate()
    {
        // The size stored by adjustCamera is what detects a resize.
        if (m_Width != Screen.width || m_Height != Screen.height)
        {
            adjustCamera();
        }
    }
}
