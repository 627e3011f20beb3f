/*
 * Runs a 2D UI chip that can be faded in, dragged, double-clicked, and faded out. Start makes it
 * transparent and non-interactive. showOnWCPosition then fades it in, and
 * moveJettonToPositionCoroutine can re-enable interaction once the chip arrives. While it is
 * dragged, FixedUpdate keeps asking GameController to show the matching anchor, and onEndDrag
 * hands the chip to the controller. A double click on a chip that is down asks the controller to
 * decompose it. scratchMe fades the chip and its highlight, then destroys them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Jetton : MonoBehaviour
{
	[Tooltip("Hodnota zetonu")]
	public int m_Value = 5;
	private GameObject m_JettonPrefab;
	[Tooltip("Jaky maximalni cas muze uplynout mezi dvema touchi pro rozpoznani double-clicku")]
	public float m_DoubleClickMaxDuration = 0.4f;
	private bool m_JettonIsDown = true;
	private bool m_Interactable;
	private Image m_ImgComponent;

	/// <summary>
	/// DateTime.MaxValue marks that no first click is pending.
	/// </summary>
	private System.DateTime m_TimeOfFirstClick = System.DateTime.MaxValue;
	private JettonIsShownOnPositionCallback m_IsShownCallback;

	private bool m_IsDragged; // ukazuje jestli prave zeton pretahuji
	private Vector2 m_DraggingStartingPositionPos; // pozice drag&drop zetonu pred pretaskem
	private Vector2 m_StartMousePosition;

	private GameController m_GameController;	

	private CatchAnchor m_CatchAnchor; // kotva kam se zeton privazal
	private Image m_CardsHighlight; // img z ktereho si instance zvira kartu a tu zobrazuje v ramecku

	[Tooltip("Ozvuceni rozkladu zetonu na drobnejsi")]
	public AudioClip m_DecompositionClip;
	[Tooltip("Ozvuceni polozeni zetonu na 1 kartu")]
	public AudioClip m_JettonOn1CardClip;
	[Tooltip("Ozvuceni polozeni zetonu na 2 karty")]
	public AudioClip m_JettonOn2CardsClip;
	[Tooltip("Ozvuceni polozeni zetonu na 4 karty")]
	public AudioClip m_JettonOn4CardsClip;
	private AudioSource m_Audio;

	// Use this for initialization
	void Start ()
	{
		m_Audio = GetComponent<AudioSource> ();
		m_Interactable = false;
		m_ImgComponent = GetComponent<Image> ();
		// Keeps the colour but sets alpha to 0, so the chip stays invisible until showJetton fades
		// it in.
		m_ImgComponent.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, 0);

		m_GameController = FindObjectOfType<GameController> ();
	}


	void FixedUpdate(){
		if (m_GameController != null){
			if (m_IsDragged){
				m_GameController.showMeJettonsAnchorInCardPanel (this);
			}
		}
	}


	public GameObject jettonPrefab{
		get {return m_JettonPrefab;}
		set {m_JettonPrefab = value;}
	}


	public bool jettonIsDown{
		get{return m_JettonIsDown;}
		set{m_JettonIsDown = value;}
	}

	public bool interactable{
		get{ return m_Interactable;}
		set{ m_Interactable = value;}
	}

	public Image cardsHightlight{
		get{ return m_CardsHighlight;}
		set{ m_CardsHighlight = value;}
	}

	public CatchAnchor catchAnchor{
		get{ return m_CatchAnchor;}
		set{ m_CatchAnchor = value;}
	}

	public int value{
		get{ return m_Value;}
	}

	public void onBeginDrag(){
		// Drags are ignored unless the chip is interactable and the controller is neither paused
		// nor casting lots. onDrag and onEndDrag use the same guard.
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress) {
			return;
		}
		m_IsDragged = true;
		// Stores the chip's start position and the mouse's start position in world space. onDrag
		// then moves the chip by the mouse's offset, so the chip does not jump to the cursor. For
		// example, chip (1,2), mouse from (1.5,2) to (2,3): offset (0.5,1), chip ends at (1.5,3).
		m_DraggingStartingPositionPos = transform.position;
		m_StartMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Moving the chip to the last sibling draws it above the other UI children.
		transform.SetAsLastSibling ();

		removeCardHighlight ();
	}

	public void onEndDrag(){
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress) {
			return;
		}
		m_IsDragged = false;

		if (m_GameController != null){
			// The controller decides where a dropped chip ends up.
			m_GameController.jettonDropped (this);
		}
	}

	public void onDrag(){
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress) {
			return;
		}
		Vector2 directionStartToCurrent = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition) - m_StartMousePosition;
		Vector3 newPosition = m_DraggingStartingPositionPos + directionStartToCurrent;
		transform.position = newPosition;
	}

	public void onClick(){
		if (!m_Interactable) {
			return;
		}

		// The first click only records its time. A second click within m_DoubleClickMaxDuration
		// continues to decomposition. A later click becomes the new first click. With 0.4, clicks
		// at 0 s and 0.3 s decompose, while clicks at 0 s and 0.5 s restart the window.
		if (m_TimeOfFirstClick == System.DateTime.MaxValue) {
			m_TimeOfFirstClick = System.DateTime.Now;
			return;
		} else {
			if ((System.DateTime.Now - m_TimeOfFirstClick).TotalSeconds > m_DoubleClickMaxDuration) {
				m_TimeOfFirstClick = System.DateTime.Now;
				return;
			}
		}

		// Clears the pending click, so a third click starts a new pair.
		m_TimeOfFirstClick = System.DateTime.MaxValue;

		Debug.Log ("Jetton " + transform.name + " -> DECOMPOSITION");

		// The double click is used up even when the chip is not down, but only a chip that is down
		// gets decomposed.
		if (!m_JettonIsDown) {
			return;
		}

		if (m_Audio!=null){
			m_Audio.clip = m_DecompositionClip;
			m_Audio.Play ();
		}

		if (transform.parent.childCount >= 1) {
			transform.SetSiblingIndex (transform.parent.childCount - 1);
		}

		if (m_GameController != null) {
			// tady provadim zver dekompozice zetonu
			m_GameController.makeJettonDecomposition (this);
		}
	}

	public void removeCardHighlight(){
		if (m_CardsHighlight != null) {
			Destroy (m_CardsHighlight.gameObject);
			m_CardsHighlight = null;
		}
	}

	public void moveJettonBack(){
		if (!m_IsDragged) { // nemelo by k tomu dojit
			return;
		}
		// Runs only during a drag. It slides the chip over 0.5 s to the bottom-panel spot the
		// controller gives for its value, and leaves interaction unchanged.
		StartCoroutine (moveJettonToPositionCoroutine (m_GameController.getMeBottomPanelPositionForJettonValue (this.value), 0.5f, false));
	}

	public void jettonOnCards(int cardsCount){
		AudioClip clip = null;
		// Only counts of 1, 2 and 4 pick a clip. Any other count leaves the clip null.
		if (cardsCount == 1) {
			clip = m_JettonOn1CardClip;
		} else if (cardsCount == 2) {
			clip = m_JettonOn2CardsClip;
		} else if (cardsCount == 4) {
			clip = m_JettonOn4CardsClip;
		}

			if (!m_Audio) {
				return;
			}
			m_Audio.clip = clip;
			m_Audio.Play ();
	}

	/// <summary>
	/// Lerp's factor rises from 0 towards 1 with elapsed time. The final assignment then places the
	/// chip exactly at the target. Assigning a Vector2 to position sets z to 0. When
	/// enableInteractionOnEnd is true, interaction is switched on only after arrival.
	/// </summary>
	public IEnumerator moveJettonToPositionCoroutine(Vector2 newPosition, float duration, bool enableInteractionOnEnd = false){
		float elapsedTime = 0.0f;
		Vector2 startingPosition = this.transform.position;
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;
			this.transform.position = Vector2.Lerp (startingPosition, newPosition, elapsedTime / duration);
			yield return new WaitForEndOfFrame();
		}
		this.transform.position = newPosition;
		if (enableInteractionOnEnd){
			m_Interactable = true;
		}
	}

	public void showOnWCPosition(Vector2 showPosition, float delay, JettonIsShownOnPositionCallback callback){
		// The image is fetched here too, since this can run before Start.
		if (m_ImgComponent == null) {
			m_ImgComponent = GetComponent<Image> ();
		}

		// Resets the position, scale 1 and a transparent, enabled image before fading, so a chip
		// shown again starts from the same state.
		this.transform.position = showPosition;
		this.transform.localScale = new Vector3 (1f, 1f, 1f);
		m_ImgComponent.enabled = true;

		m_ImgComponent.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, 0);

		m_IsShownCallback = callback;

		StartCoroutine (showJetton (delay, 0.7f));
	}

	private IEnumerator showJetton(float afterDelay, float duration){
		yield return new WaitForSeconds(afterDelay);

		float elapsedTime = 0.0f;
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			// Alpha equals the elapsed fraction. With duration 0.7 s, alpha is 0.5 after 0.35 s.
			// The callback runs only after the alpha is fixed at 1.
			m_ImgComponent.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, elapsedTime / duration);

			yield return new WaitForEndOfFrame();
		}

		m_ImgComponent.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, 1f);

		if (m_IsShownCallback != null) {
			m_IsShownCallback (this);
		}
	}

	/// <summary>
	/// Fades alpha from 1 to 0 over the duration. The highlight takes the chip's RGB with the same
	/// falling alpha.
	/// </summary>
	public IEnumerator scratchMe(float duration){
		float elapsedTime = 0.0f;
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			float rate = 1f - (elapsedTime / duration);

			if (m_CardsHighlight != null){
				m_CardsHighlight.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, rate);
			}

			m_ImgComponent.color = new Color (m_ImgComponent.color.r, m_ImgComponent.color.g, m_ImgComponent.color.b, rate);

			yield return new WaitForEndOfFrame();
		}

		if (m_CardsHighlight != null) {
			Destroy (cardsHightlight.gameObject);
		}

		// The chip's GameObject is destroyed once the fade ends, after its highlight.
		Destroy (gameObject);
	}
}
