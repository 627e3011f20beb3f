using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

/// <summary>
/// 3D chip: dragged with the mouse at a fixed depth, lifted while held, split by double click, and
/// removed by fade or shrink.
/// </summary>
public class Jetton3D : MonoBehaviour
{
	[Tooltip("Jak dlouho trva zdvihnuti")]
	public float m_FlyUpDuration = 0.5f;
	[Tooltip("O kolik ve smery Y-osy zvedam zeton")]
	public float m_FlyOffset = 0.6f;

	[Tooltip("Hodnota zetonu")]
	public int m_Value = 5;

	[Tooltip("Jaky maximalni cas muze uplynout mezi dvema touchi pro rozpoznani double-clicku")]
	public float m_DoubleClickMaxDuration = 0.4f;
	private bool m_JettonIsDown = true;
	private bool m_Interactable;

	private float m_InitialDistanceToScreen;
	private float m_CurrentDistanceToScreen;

	private System.DateTime m_TimeOfFirstClick = System.DateTime.MaxValue;
	private Jetton3DIsShownOnPositionCallback m_IsShownCallback;

	private GameController3D m_GameController;	
	private bool m_IsDragged; // ukazuje jestli prave zeton pretahuji

	private CatchAnchor m_CatchAnchor; // kotva kam se zeton privazal
	private GameObject m_CardsHighlight; // img z ktereho si instance zvira kartu a tu zobrazuje v ramecku

	[Tooltip("Ozvuceni rozkladu zetonu na drobnejsi")]
	public AudioClip m_DecompositionClip;
	[Tooltip("Ozvuceni polozeni zetonu na 1 kartu")]
	public AudioClip m_JettonOn1CardClip;
	[Tooltip("Ozvuceni polozeni zetonu na 2 karty")]
	public AudioClip m_JettonOn2CardsClip;
	[Tooltip("Ozvuceni polozeni zetonu na 4 karty")]
	public AudioClip m_JettonOn4CardsClip;
	private AudioSource m_Audio;

	private bool m_JettonDecompositioned;  // aby nedoslo k zaslani callbacku onclick a prerozpadu po prvnim rozpadu

	private bool m_ReadyForScratch; 


	// Use this for initialization
	void Start ()
	{
		m_Audio = GetComponent<AudioSource> ();
		m_GameController = FindObjectOfType<GameController3D> ();
		m_Interactable = false;
		m_ReadyForScratch = false;
	}


	void FixedUpdate(){
		if (m_GameController != null){
			if (m_IsDragged){
				m_GameController.showMeJettonsAnchorInCardPanel (this);
			}
		}

		// nenechej mi zetony plavat z lodi
		if (!m_IsDragged && !m_JettonIsDown) {
			// Clamps a loose chip to x in [-2.7, 2.8] and z >= -1.5 so it stays on the table.
			if (transform.position.x < -2.7f) {
				transform.position = new Vector3 (-2.7f, transform.position.y, transform.position.z);
			}
			if (transform.position.x > 2.8f) {
				transform.position = new Vector3 (2.8f, transform.position.y, transform.position.z);
			}
			if (transform.position.z < -1.5f) {
				transform.position = new Vector3 (transform.position.x, transform.position.y, -1.5f);
			}
		}
	}


	public bool jettonIsDown{
		get{return m_JettonIsDown;}
		set{m_JettonIsDown = value;}
	}

	public bool interactable{
		get{ return m_Interactable;}
		set{ m_Interactable = value;}
	}

	public CatchAnchor catchAnchor{
		get{ return m_CatchAnchor;}
		set{ m_CatchAnchor = value;}
	}

	public GameObject cardsHightlight{
		get{ return m_CardsHighlight;}
		set{ m_CardsHighlight = value;}
	}

	public bool readyForScratch{
		get{ return m_ReadyForScratch;}
	}

	public int value{
		get{ return m_Value;}
	}

	private IEnumerator moveJettonUp(){
		float elapsedTime = 0.0f;
		while (elapsedTime < m_FlyUpDuration)
		{
			float rate = elapsedTime / m_FlyUpDuration;

			// Lifts the chip towards the camera by up to m_FlyOffset (0.6) over m_FlyUpDuration.
			// Example: halfway, depth = initial - 0.3.
			m_CurrentDistanceToScreen = m_InitialDistanceToScreen - rate * m_FlyOffset;

			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	void OnMouseDown(){
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress || m_JettonDecompositioned) {
			return;
		}
		m_IsDragged = true;
		m_InitialDistanceToScreen = Camera.main.WorldToScreenPoint (gameObject.transform.position).z;
		StartCoroutine (moveJettonUp ());

		removeCardHighlight ();

		// The double-click test runs only for chips lying in the bottom stack. A successful split
		// sets m_JettonDecompositioned, which blocks later drag, drop and press on this instance.
		if (m_JettonIsDown && onClick ()) { // provedena akce rozlozeni na drobnejsi jetton
			m_JettonDecompositioned = true; // aby se nezpracovala i akce onclick() znovu v prubehu na konci onmousedown()
			return; 
		} else {
			// jakmile se primi zvedat jetton z (nejakeho jineho) kontejneru, uloz jej do disableOneTime promenne aby se nepretahoval hadko pres zkratku
			if (m_JettonIsDown) {
				// Taking a chip out of its bottom stack removes it from the controller's per-value
				// list, re-lays the stacks and marks the chip as no longer down.
				if (m_GameController.jettonsValue2ContainerStack [value].Contains (this)) {
					m_GameController.jettonsValue2ContainerStack [value].Remove (this);
				}
				m_GameController.correctBottomJettonsStacks ();
				m_JettonIsDown = false;
			} else if (m_CatchAnchor != null) {
				// vyber jetton z kotviciho mista na karte a koriguj jejich pozice
				if (m_CatchAnchor.jettonsOnAnchor.Contains(this)) {
					m_CatchAnchor.jettonsOnAnchor.Remove (this);
					// A chip lifted off a card anchor is removed there, the remaining chips are
					// re-laid and its value goes back via cashBack.
					m_CatchAnchor.correctJettonsOnAnchor ();

					// u Hi-Lo zetonu potrebuji volat postupne
					m_GameController.cashBack(value);
				}
			}
		}
	}

	void OnMouseUp(){
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress) {
			return;
		}
		if (m_JettonDecompositioned) {
			return;
		}

		m_IsDragged = false;

		if (m_GameController != null) {
			m_GameController.jettonDropped (this);
		}
	}


	void OnMouseDrag(){
		if (!m_Interactable || m_GameController.gameProgressPaused || m_GameController.castingLotsInProgress) {
			return;
		}
		if (m_JettonDecompositioned) {
			return;
		}

		// m_CurrentDistanceToScreen comes from moveJettonUp, so the chip keeps its lifted depth
		// under the cursor.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_CurrentDistanceToScreen ));
	}

	public bool onClick(){
		// A value-1 chip never splits and never starts a double-click timer.
		if (!m_Interactable || value == 1) { // jetton s hodnotou 1 nelze dale rozkladat
			return false;
		}

		// Same double-tap timing as the 2D chip: a first tap, or a tap later than
		// m_DoubleClickMaxDuration, only records the time and returns false.
		if (m_TimeOfFirstClick == System.DateTime.MaxValue) {
			m_TimeOfFirstClick = System.DateTime.Now;
			return false;
		} else {
			if ((System.DateTime.Now - m_TimeOfFirstClick).TotalSeconds > m_DoubleClickMaxDuration) {
				m_TimeOfFirstClick = System.DateTime.Now;
				return false;
			}
		}

		m_TimeOfFirstClick = System.DateTime.MaxValue;

		Debug.Log ("Jetton " + transform.name + " -> DECOMPOSITION");

		if (!m_JettonIsDown) {
			return false;
		}

		if (m_Audio!=null && m_DecompositionClip!=null){
			m_Audio.clip = m_DecompositionClip;
			m_Audio.Play ();
		}

		if (m_GameController != null) {
			// tady provadim zver dekompozice zetonu
			m_GameController.makeJettonDecomposition (this);
		}
		// True tells OnMouseDown that the chip was split and must not be picked up.
		return true;
	}

	public void removeCardHighlight(){
		if (m_CardsHighlight != null) {
			m_GameController.removeCardHighlight(m_CardsHighlight);
			m_CardsHighlight = null;
		}
	}

	public void moveJettonBack(){
		if (!m_IsDragged) { // nemelo by k tomu dojit
			return;
		}
		StartCoroutine (moveJettonToPositionCoroutine (m_GameController.getMeBottomPanelPositionForJetton (this), 0.5f, false));
	}

	public void jettonOnCards(int cardsCount){
		AudioClip clip = null;
		if (cardsCount == 1) {
			clip = m_JettonOn1CardClip;
		} else if (cardsCount == 2) {
			clip = m_JettonOn2CardsClip;
		} else if (cardsCount == 4) {
			clip = m_JettonOn4CardsClip;
		}

		// Unlike the 2D chip, counts other than 1, 2 or 4 play nothing.
		if (!m_Audio || clip == null) {
			return;
		}
		m_Audio.clip = clip;
		m_Audio.Play ();
	}

	public IEnumerator moveJettonToPositionCoroutine(Vector3 newPosition, float duration, bool enableInteractionOnEnd = false){
		float elapsedTime = 0.0f;
		Vector3 startingPosition = this.transform.position;
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;
			this.transform.position = Vector3.Lerp (startingPosition, newPosition, elapsedTime / duration);
			yield return new WaitForEndOfFrame();
		}
		this.transform.position = newPosition;

		// pokud je zavolan onEndDrag, je nastaven nyni jeste interaction na false, je tedy treba jej znovu povolit.
		if (enableInteractionOnEnd){
			m_Interactable = true;

			if (this.jettonIsDown) {// pokud spadnul jettn do kontejneru, je potreba nastavit i dalsi flagy a kontrolovat jestli nekdo uz nevyhral
				m_GameController.checkJettonsComposition(); // kontrola stavu tedy probehne pokazde definitivne tehdy, kdy visi zeton na miste dole
			}
		}
	}

	// Zobraz zeton du doby pokud je presentationMode povoleno v GameControlleru na nahodne pozici v jeho okoli (v nejake vzdalenosti)
	public void makePresentation(Jetton3DIsShownOnPositionCallback callback){
		m_IsShownCallback = callback;

		StartCoroutine (rotateJetton (2f)); // dve sekundy se bude tocit
		StartCoroutine (moveJettonOutsideViewport (1.5f, 0.5f));
	}

	private IEnumerator rotateJetton(float duration)
	{
		float elapsedTime = 0.0f;
		float rotationSpeed = UnityEngine.Random.Range (4f, 10f);

		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			// Adds a fixed 4-10 degrees per frame, so the spin speed depends on frame rate.
			this.transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + rotationSpeed);

			yield return new WaitForEndOfFrame();
		}
	}

	// po dane dobe najednou zacni rychle mizet
	private IEnumerator moveJettonOutsideViewport(float delay, float duration)
	{
		yield return new WaitForSeconds (delay);

		float elapsedTime = 0.0f;

		Vector3 initialPosition = this.transform.position;
		while (elapsedTime < duration){

			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;

			this.transform.position = Vector3.Lerp (initialPosition, new Vector3(initialPosition.x, initialPosition.y, initialPosition.z - 3.5f), rate);

			yield return new WaitForEndOfFrame();
		}

		// kdyz je uz zeton skoro neviditelny, otoc jej otoc tak aby klouzal jej zadni steny
		yield return new WaitForSeconds (0.3f);
		transform.eulerAngles = new Vector3 (0, 180f, 0);
		transform.position = new Vector3 (transform.position.x, 0.04f, transform.position.z);

		if (m_IsShownCallback != null) {
			m_IsShownCallback (this);
		}
	}


	public void showOnWCPosition(Vector3 showPosition, float delay, Jetton3DIsShownOnPositionCallback callback){
		Material mat = GetComponent<Renderer>().material;

		this.transform.position = showPosition;
		this.transform.localScale = new Vector3 (1f, 1f, 1f);

		m_IsShownCallback = callback;

		StartCoroutine (showJetton (delay, 0.2f));
	}

	/// <summary>
	/// Only waits afterDelay plus 0.2 s before the callback; the material is not changed.
	/// </summary>
	private IEnumerator showJetton(float afterDelay, float duration){
		Material material = GetComponent<Renderer>().material;

		yield return new WaitForSeconds(afterDelay);

		float elapsedTime = 0.0f;
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		if (m_IsShownCallback != null) {
			m_IsShownCallback (this);
		}
	}


	public IEnumerator scratchMe(float duration){
		float elapsedTime = 0.0f;
		Material material = GetComponent<Renderer>().material;

		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			float rate = 1f - (elapsedTime / duration);

			// Alpha fades only if the material's shader uses colour alpha; the chip is destroyed
			// either way.
			material.color = new Color (material.color.r, material.color.g, material.color.b, rate);

			yield return new WaitForEndOfFrame();
		}

		Destroy (gameObject);
	}

	public IEnumerator scratchMeGeometrically(float duration){
		// Set before shrinking, so readyForScratch is true for the whole shrink until the object
		// is destroyed.
		m_ReadyForScratch = true;
		Vector3 initialScale = this.transform.localScale;
		float elapsedTime = 0.0f;

		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			float rate = (elapsedTime / duration);

			this.transform.localScale = Vector3.Lerp(initialScale, new Vector3 (0f, 0f, 0f), rate);

			yield return new WaitForEndOfFrame();
		}

		Destroy (gameObject);
	}
}
