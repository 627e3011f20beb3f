/*
 * Drives the UI card that reveals the card below and shows the win result. resetIncomingCard hides
 * and empties the reveal image. The showCardBelow coroutine then waits, picks a sprite from the
 * card's suit and value, and grows the image's fillAmount from 0 to 1. It calls the optional
 * callback when done. showWinPanel and hideWinPanel toggle the result panel on their own.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class IncomingCard : MonoBehaviour
{
	public Image m_CardBellowImg;
	public RectTransform m_WinPanel;
	public Text m_WinValue;

	/// <summary>
	/// Must hold 32 sprites: clubs, spades, hearts, then diamonds, each ordered 7, 8, 9, 10, 11,
	/// 12, king, ace. A sprite's index is suit position times 8 plus value position, so the hearts
	/// 10 is 2*8+3 = 19.
	/// </summary>
	public List<Sprite> m_CardSprites = new List<Sprite>();


	public IncomingCard(){
	}

	public void resetIncomingCard(){
		// Hides the image and zeroes its fill, so the next reveal starts from an empty card.
		m_CardBellowImg.enabled = false;
		m_CardBellowImg.fillAmount = 0f;
	}

	void Start(){
	}

	public void setBackSprite(Sprite cardBackSprite){
		GetComponent <Image> ().sprite = cardBackSprite;
	}

	public void showWinPanel(float winValue){
		m_WinPanel.gameObject.SetActive (true);
		// Only a positive value shows its amount, in green. For example, 12.5 shows as "+ 12.5$".
		// Zero or a negative value both show a red "0 $".
		if (winValue > 0) {
			m_WinValue.color = new Color (17/255f, 85/255f, 34/255f);
			m_WinValue.text = "+ " + winValue.ToString() + "$";
		} else {
			m_WinValue.color = new Color (215/255f, 38/255f, 42/255f);
			m_WinValue.text = "0 $";
		}
	}

	public void hideWinPanel(){
		m_WinPanel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Must be run with StartCoroutine. The sprite is chosen only after the delay, so it uses the
	/// card passed in at start.
	/// </summary>
	public IEnumerator showCardBelow(float delay, float duration, CardInner cardBelow, CardBellowShown finishCallback){
		yield return new WaitForSeconds (delay);

		m_CardBellowImg.sprite = getMeSpriteFor (cardBelow);

		m_CardBellowImg.enabled = true;
		m_CardBellowImg.fillAmount = 0f;

		float elapsedTime = 0.0f;
		// Each frame adds deltaTime, so fill tracks elapsed time rather than frame count. With
		// duration 0.5 s at 60 fps, fill rises about 0.033 per frame. A duration of 0 or less
		// skips the loop entirely.
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;
			m_CardBellowImg.fillAmount = elapsedTime / duration;

			yield return new WaitForEndOfFrame();
		}
		// Sets the fill to exactly full, whatever the last frame's step was.
		m_CardBellowImg.fillAmount = 1f;

		if (finishCallback != null) {
			finishCallback();
		}
	}

	private Sprite getMeSpriteFor(CardInner cardBellow){
		if (cardBellow.cardColor == ECardColor.CLUBS) {
			if (cardBellow.cardValue == ECardValue._7) {
				return m_CardSprites [0];
			} else if (cardBellow.cardValue == ECardValue._8) {
				return m_CardSprites [1];
			} else if (cardBellow.cardValue == ECardValue._9) {
				return m_CardSprites [2];
			} else if (cardBellow.cardValue == ECardValue._10) {
				return m_CardSprites [3];
			} else if (cardBellow.cardValue == ECardValue._11) {
				return m_CardSprites [4];
			} else if (cardBellow.cardValue == ECardValue._12) {
				return m_CardSprites [5];
			} else if (cardBellow.cardValue == ECardValue._KING) {
				return m_CardSprites [6];
			} else if (cardBellow.cardValue == ECardValue._ACE) {
				return m_CardSprites [7];
			}
		} else if (cardBellow.cardColor == ECardColor.SPADES) {
			if (cardBellow.cardValue == ECardValue._7) {
				return m_CardSprites [8];
			} else if (cardBellow.cardValue == ECardValue._8) {
				return m_CardSprites [9];
			} else if (cardBellow.cardValue == ECardValue._9) {
				return m_CardSprites [10];
			} else if (cardBellow.cardValue == ECardValue._10) {
				return m_CardSprites [11];
			} else if (cardBellow.cardValue == ECardValue._11) {
				return m_CardSprites [12];
			} else if (cardBellow.cardValue == ECardValue._12) {
				return m_CardSprites [13];
			} else if (cardBellow.cardValue == ECardValue._KING) {
				return m_CardSprites [14];
			} else if (cardBellow.cardValue == ECardValue._ACE) {
				return m_CardSprites [15];
			}
		} else if (cardBellow.cardColor == ECardColor.HEARTS) {
			if (cardBellow.cardValue == ECardValue._7) {
				return m_CardSprites [16];
			} else if (cardBellow.cardValue == ECardValue._8) {
				return m_CardSprites [17];
			} else if (cardBellow.cardValue == ECardValue._9) {
				return m_CardSprites [18];
			} else if (cardBellow.cardValue == ECardValue._10) {
				return m_CardSprites [19];
			} else if (cardBellow.cardValue == ECardValue._11) {
				return m_CardSprites [20];
			} else if (cardBellow.cardValue == ECardValue._12) {
				return m_CardSprites [21];
			} else if (cardBellow.cardValue == ECardValue._KING) {
				return m_CardSprites [22];
			} else if (cardBellow.cardValue == ECardValue._ACE) {
				return m_CardSprites [23];
			}
		} else if (cardBellow.cardColor == ECardColor.DIAMONDS) {
			if (cardBellow.cardValue == ECardValue._7) {
				return m_CardSprites [24];
			} else if (cardBellow.cardValue == ECardValue._8) {
				return m_CardSprites [25];
			} else if (cardBellow.cardValue == ECardValue._9) {
				return m_CardSprites [26];
			} else if (cardBellow.cardValue == ECardValue._10) {
				return m_CardSprites [27];
			} else if (cardBellow.cardValue == ECardValue._11) {
				return m_CardSprites [28];
			} else if (cardBellow.cardValue == ECardValue._12) {
				return m_CardSprites [29];
			} else if (cardBellow.cardValue == ECardValue._KING) {
				return m_CardSprites [30];
			} else if (cardBellow.cardValue == ECardValue._ACE) {
				return m_CardSprites [31];
			}
		}
		// Reached only when the suit or value matches none of the checks above. It falls back to
		// the first sprite.
		return m_CardSprites[0];
	}
}
