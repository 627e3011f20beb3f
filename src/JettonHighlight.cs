/*
 * Fades the alpha of the Image on this GameObject between zero and m_MaxAlphaValue over half a
 * second and keeps its RGB. switchOn and switchOff ignore repeated calls through m_IsOn. Each
 * stops any running fade and starts the matching coroutine, which resumes from the current alpha,
 * so reversing mid-fade causes no jump.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JettonHighlight : MonoBehaviour {

	[Tooltip("Na jakou maximalni hodnotu mam podsviceni rozzarit")]
	public float m_MaxAlphaValue = 0.3f;

	private bool m_IsOn = false;
	private Image m_ImgComponent;


	public bool isOn {
		get { return m_IsOn; }
	}
	
	private void Start () {
		this.m_ImgComponent = this.GetComponent<Image>();
		this.m_ImgComponent.color = new Color(this.m_ImgComponent.color.r, this.m_ImgComponent.color.g, this.m_ImgComponent.color.b, 0.0f);
	}
	
	
	public void switchOn() {
		if (this.m_IsOn) {
			return;
		}

		// The Image is null only until Start has run, so a call made before that still finds it.
		if (this.m_ImgComponent == null) {
			this.m_ImgComponent = this.GetComponent<Image>();
		}

		this.StopAllCoroutines();
		this.StartCoroutine(switchOn(0.5f));
		this.m_IsOn = true;
	}

	public void switchOff() {
		if (!this.m_IsOn) {
			return;
		}

		if (this.m_ImgComponent == null) {
			this.m_ImgComponent = this.GetComponent<Image>();
		}

		this.StopAllCoroutines();
		this.StartCoroutine(switchOff(0.5f));
		this.m_IsOn = false;
	}


	/// <summary>
	/// Example: max 0.3, current alpha 0.15 and duration 0.5 give a start time of 0.25 s, so only
	/// the remaining 0.25 s is faded.
	/// </summary>
	private IEnumerator switchOn(float duration) {
		// Goes on from the alpha that an interrupted fade left.
		float elapsedTime = this.m_ImgComponent.color.a / m_MaxAlphaValue * duration;
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;

			this.m_ImgComponent.color = new Color(this.m_ImgComponent.color.r, this.m_ImgComponent.color.g, this.m_ImgComponent.color.b, rate * m_MaxAlphaValue);

			yield return new WaitForEndOfFrame();
		}

		// The last frame can push rate past 1, so the alpha is pinned to exactly the maximum.
		this.m_ImgComponent.color = new Color(this.m_ImgComponent.color.r, this.m_ImgComponent.color.g, this.m_ImgComponent.color.b, m_MaxAlphaValue);
	}

	private IEnumerator switchOff(float duration) {
		// This mirrors the fade-in. Full alpha starts at 0 s, while zero alpha starts at duration,
		// skips the loop and goes straight to 0.
		float elapsedTime = (1.0f - this.m_ImgComponent.color.a / m_MaxAlphaValue) * duration;
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			float rate = 1.0f - elapsedTime / duration;

			this.m_ImgComponent.color = new Color(this.m_ImgComponent.color.r, this.m_ImgComponent.color.g, this.m_ImgComponent.color.b, rate * m_MaxAlphaValue);

			yield return new WaitForEndOfFrame();
		}

		this.m_ImgComponent.color = new Color(this.m_ImgComponent.color.r, this.m_ImgComponent.color.g, this.m_ImgComponent.color.b, 0.0f);
	}
}
