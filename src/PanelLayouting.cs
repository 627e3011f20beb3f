/*
 * Lays out the side, bottom, game and chips panels and the card grid cell size from the screen's
 * aspect ratio. Start lays them out once, and FixedUpdate lays them out again whenever the screen
 * width or height changes. Ratios that match none of the three presets leave the panels untouched
 * and cardSize at zero.
 */
using UnityEngine;

using UnityEngine.UI;

public class PanelLayouting : MonoBehaviour {

	public RectTransform m_LeftPanel;

	public RectTransform m_RightPanel;

	public RectTransform m_GamePanel;

	public RectTransform m_BottomPanel;

	public GridLayoutGroup m_CardsGridLayouter;

	public RectTransform m_GetChipsPanel;

	private float m_AspectRatio;

	private int m_Width;
	private int m_Height;

	private Vector2 m_CardSize;

	public Vector2 cardSize {
		get { return this.m_CardSize; }
	}
	
	void Start () {

		this.m_Width = Screen.width;
		this.m_Height = Screen.height;

		// The cast comes before the division because integer division would drop the fraction:
		// 1920/1080 would give 1 instead of about 1.78.
		this.m_AspectRatio = (float)this.m_Width / this.m_Height;
		
		this.setPanelsAccordingToAspect();
	}

	void FixedUpdate() {

		if (Screen.width != this.m_Width || Screen.height != this.m_Height) {
			this.m_Width = Screen.width;
			this.m_Height = Screen.height;
			
			this.m_AspectRatio = (float)this.m_Width / this.m_Height;
			
			this.setPanelsAccordingToAspect();
		}
	}

	private void setPanelsAccordingToAspect() {

		float sidePanelWidth = 0.0f;
		float bottomPanelHeight = 0.0f;

		this.m_CardSize = Vector2.zero;
	
		// The presets are tested in order and the tolerance is wide. A ratio of 1.42 is within 0.1
		// of both 1.5 and 1.33, and the earlier 1.5 branch wins.
		if(ApproximatelySameNumbers(this.m_AspectRatio, 1.78f)) {

			Debug.Log("PanelLayouting::setPanelsAccorgingToAspect() -> this.m_AspectRatio = 1.78f");

			sidePanelWidth = 400.0f;
			bottomPanelHeight = 160.0f;

			this.m_CardSize = new Vector2(138f, 227f);
		}
		else if (ApproximatelySameNumbers(this.m_AspectRatio, 1.5f)) {

			Debug.Log("PanelLayouting::setPanelsAccorgingToAspect() -> this.m_AspectRatio = 1.5f");

			sidePanelWidth = 330f;
			bottomPanelHeight = 210f;

			this.m_CardSize = new Vector2(138f, 227f);
		}
		else if (ApproximatelySameNumbers(this.m_AspectRatio, 1.33f)) {

			Debug.Log("PanelLayouting::setPanelsAccorgingToAspect() -> this.m_AspectRatio = 1.33f");

			sidePanelWidth = 300.0f;
			bottomPanelHeight = 240f;
			
			this.m_CardSize = new Vector2(130f, 213f);
		}
		else {
			Debug.LogError("Unsupported resolution -> this.m_AspectRatio = " + this.m_AspectRatio);
			return;
		}
		
		// init left panel
		this.m_LeftPanel.anchoredPosition = new Vector2(0, bottomPanelHeight/2);
		// A negative sizeDelta shortens the panel by the bottom strip's height relative to its
		// anchors, and the half-height offset moves it up by half that amount.
		this.m_LeftPanel.sizeDelta = new Vector2(sidePanelWidth, -bottomPanelHeight);
		
		// init right panel
		this.m_RightPanel.anchoredPosition = new Vector2(0, bottomPanelHeight/2);
		this.m_RightPanel.sizeDelta = new Vector2(sidePanelWidth, -bottomPanelHeight);
		
		// init bottom panel
		this.m_BottomPanel.anchoredPosition = new Vector2(0, 0);
		this.m_BottomPanel.sizeDelta = new Vector2(0, bottomPanelHeight);
		
		// init game panel
		this.m_GamePanel.anchoredPosition = new Vector2(-sidePanelWidth, bottomPanelHeight/2);
		// The game panel is narrowed by both side panels and shortened by the bottom strip. At
		// 1.78 it is 800 units narrower and 160 shorter than its anchors.
		this.m_GamePanel.sizeDelta = new Vector2(-2*sidePanelWidth, -bottomPanelHeight);
		
		// init cards grid layouter
		this.m_CardsGridLayouter.cellSize = this.m_CardSize;

		// init Get Chips panel
		this.m_GetChipsPanel.anchoredPosition = new Vector2(0, bottomPanelHeight/2);
		this.m_GetChipsPanel.sizeDelta = new Vector2(0, -bottomPanelHeight);
	}

	public static bool ApproximatelySameNumbers(float a, float b) {

		float epsilon = 0.1f;

		// The check is inclusive and true when |a − b| ≤ 0.1, so ratios from about 1.68 to 1.88
		// count as 1.78.
		if (a+epsilon >= b && a-epsilon <= b) {
			return true;
		}
		else {
			return false;
		}
	}

	public static bool ApproximatelySamePositions(Vector3 a, Vector3 b) {

		float epsilon = 0.1f;

		float distance = Vector3.Distance(a, b);

		if (distance <= epsilon) {
			return true;
		}
		else {
			return false;
		}
	}
}
