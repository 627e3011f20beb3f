/*
 * Rescales and repositions four HUD elements to suit the screen aspect ratio. checkResolution runs
 * in Start and in every FixedUpdate. Only when the width or height has changed does it compute
 * width / height * 100, truncated, and pass it to adjustElements, which holds hand-tuned values
 * for five ratios. Any other ratio leaves the elements as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILayerAdjuster : MonoBehaviour {

    public RectTransform m_BalanceNotes;
    public RectTransform m_LevelProgress;
    public RectTransform m_CloseRoundBtn;
    public RectTransform m_GetChipsBtn;


    /// <summary>
    /// Last seen screen size; both start at 0, so the first check always applies a layout.
    /// </summary>
    private int m_Width;
    private int m_Height;

	// Use this for initialization
	void Start () {
        checkResolution();
    }
	
	/// <summary>
	/// FixedUpdate runs at the physics rate, so a resize is picked up on a physics step rather than
	/// on every rendered frame.
	/// </summary>
	void FixedUpdate () {
	    checkResolution();
    }


    // private
    void checkResolution()
    {
        if (Screen.width != m_Width || Screen.height != m_Height)
        {
            m_Width = Screen.width;
            m_Height = Screen.height;

            // Example: 1024x768 gives 133.33, stored as 133; 1920x1080 gives 177.77, stored as
            // 177.
            adjustElements((int)(((float)m_Width / (float)m_Height) * 100));
        }
    }

    /// <summary>
    /// Matches exact truncated ratios: 133 (4:3), 150 (3:2), 160 (16:10), 166 (5:3) and 177 (16:9).
    /// A ratio that truncates to any other value matches no branch.
    /// </summary>
    void adjustElements(int ratio)
    { 
        if (ratio == 133)
        {
            m_BalanceNotes.transform.localScale = new Vector3(0.85f, 0.85f, 1);
            m_LevelProgress.transform.localScale = new Vector3(0.9f, 0.9f, 1);

            m_GetChipsBtn.transform.localScale = new Vector3(0.82f, 0.82f, 1);
            m_CloseRoundBtn.transform.localScale = new Vector3(0.82f, 0.82f, 1);

            m_GetChipsBtn.anchoredPosition = new Vector2(0, 350);
            m_CloseRoundBtn.anchoredPosition = new Vector2(0, 350);
        }
        else if (ratio == 160)
        {
            m_BalanceNotes.transform.localScale = new Vector3(0.95f, 0.95f, 1);
            m_LevelProgress.transform.localScale = new Vector3(0.95f, 0.95f, 1);

            m_GetChipsBtn.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            m_CloseRoundBtn.transform.localScale = new Vector3(0.9f, 0.9f, 1);

            m_GetChipsBtn.anchoredPosition = new Vector2(0, 280);
            m_CloseRoundBtn.anchoredPosition = new Vector2(15, 280);
        }
        else if (ratio == 150)
        {
            m_BalanceNotes.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            m_LevelProgress.transform.localScale = new Vector3(0.9f, 0.9f, 1);

            m_GetChipsBtn.transform.localScale = new Vector3(0.85f, 0.85f, 1);
            m_CloseRoundBtn.transform.localScale = new Vector3(0.85f, 0.85f, 1);

            m_GetChipsBtn.anchoredPosition = new Vector2(-10, 280);
            m_CloseRoundBtn.anchoredPosition = new Vector2(15, 280);
        }
        else if (ratio == 166)
        {
            m_BalanceNotes.transform.localScale = new Vector3(0.95f, 0.9f, 1);
            m_LevelProgress.transform.localScale = new Vector3(0.95f, 0.9f, 1);

            m_GetChipsBtn.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            m_CloseRoundBtn.transform.localScale = new Vector3(0.95f, 0.95f, 1);

            m_GetChipsBtn.anchoredPosition = new Vector2(-5, 240);
            m_CloseRoundBtn.anchoredPosition = new Vector2(10, 240);
        }
        else if (ratio == 177)
        {
            m_BalanceNotes.transform.localScale = new Vector3(0.95f, 0.9f, 1);
            m_LevelProgress.transform.localScale = new Vector3(0.95f, 0.9f, 1);
            // Only this ratio moves m_LevelProgress, and no other branch resets it, so after
            // switching away from 177 it keeps this position.
            m_LevelProgress.anchoredPosition = new Vector2(-5, -115);

            m_GetChipsBtn.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            m_CloseRoundBtn.transform.localScale = new Vector3(0.95f, 0.95f, 1);

            m_GetChipsBtn.anchoredPosition = new Vector2(-5, 240);
            m_CloseRoundBtn.anchoredPosition = new Vector2(10, 240);
        }
    }
}
