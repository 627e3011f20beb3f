using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class JettonsOffer : MonoBehaviour {

	public int m_JettonsOfferValue = 10;

	public int m_JettonsFreeOfferValue = 0;

	public Text m_OfferPriceTitle;

	public bool m_AdsBtn = false;

	public int m_OfferNumber;

	
	private GameController m_GameController;
	private GameController3D m_GameController3D;


	void Start() {
		this.m_GameController = FindObjectOfType<GameController>();
		this.m_GameController3D = FindObjectOfType<GameController3D>();
	}

	public void offerBtnPressed() {

		int value = this.m_JettonsOfferValue + this.m_JettonsFreeOfferValue;

		if (this.m_GameController != null) {
			List<int> jettonsToAdd = GameController.GenerateJettonsAccordingToValue(value);
			this.m_GameController.playAudio(ESoundType.JETTONS_BUYING);
			this.m_GameController.walletValue += GameController.OverallJettonsValue(jettonsToAdd);
			this.m_GameController.fillJettonsBarWith(jettonsToAdd, null);
		}
		else if (this.m_GameController3D != null) {
			
			if (!this.m_AdsBtn) {
				this.m_GameController3D.purchaser.buyConsumable(this.m_OfferNumber, jettonsBought, jettonsBuyingFailed);
			}
			else {
					
					// this doesnt work in editor by design
					if (Advertisement.IsReady("rewardedVideo"))
					{
						var options = new ShowOptions { resultCallback = HandleShowResult };
						Advertisement.Show("rewardedVideo", options);
					}
			}
		}
	}

	private void jettonsBought() {

		List<int> jettonsToAdd = GameController3D.GenerateJettonsAccordingToValue(this.m_JettonsOfferValue + this.m_JettonsFreeOfferValue);
		
		this.m_GameController3D.playAudio(ESoundType.JETTONS_BUYING);
		this.m_GameController3D.walletValue += GameController.OverallJettonsValue(jettonsToAdd);
		this.m_GameController3D.fillJettonsBarWith(jettonsToAdd, null);
	}

	private void jettonsBuyingFailed(string reason) {

		this.m_GameController3D.showIAPErrorPanel(reason);
	}
	
	
	
	void HandleShowResult (ShowResult result)
    {
        if(result == ShowResult.Finished) {
            Debug.Log("Video completed - Offer a reward to the player");

		  	int value = this.m_JettonsOfferValue + this.m_JettonsFreeOfferValue;
            List<int> jettonsToAdd = GameController3D.GenerateJettonsAccordingToValue(value);
            this.m_GameController3D.playAudio(ESoundType.JETTONS_BUYING);
            this.m_GameController3D.walletValue += GameController.OverallJettonsValue(jettonsToAdd);
            this.m_GameController3D.fillJettonsBarWith(jettonsToAdd, null);
        }
        else if(result == ShowResult.Skipped) {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if(result == ShowResult.Failed) {
            Debug.LogError("Video failed to show");
        }
        
		// delay enabling jettons offer for a while after the popup ended
		this.Invoke("enableJettonsOffer", 0.2f);
     }
	
	private void enableJettonsOffer() {
		
		// workaround - when ads are shown, make sure you can not
		// initiate new request for ad :)
		JettonsOffer[] jo = FindObjectsOfType<JettonsOffer>();
		foreach (JettonsOffer jetOffer in jo) {
			
			Button btn = jetOffer.GetComponent<Button>();
			if (btn != null) {
				btn.interactable = true;
			}
		}
	}
	
	void FixedUpdate() {
		
		if(this.m_AdsBtn) {
			if (Advertisement.IsReady("rewardedVideo"))
			{
				// ready, enable
				this.GetComponent<Button>().interactable = true;
			}
			else {
				// not ready, disable
				this.GetComponent<Button>().interactable = false;
			}
		}
	}
	
	
	public void adsOfferBtnPressed() {
		
		// set is not interactable, JUST in case of user presses button as crazy
		// while not knowing his jettons were added already

		
		// workaround - when ads are shown, make sure you can not
		// initiate new request for ad :)
		JettonsOffer[] jo = FindObjectsOfType<JettonsOffer>();
		foreach (JettonsOffer jetOffer in jo) {
			
			Button btn = jetOffer.GetComponent<Button>();
			if (btn != null) {
				btn.interactable = false;
			}
		}
		
		// this doesnt work in editor by design
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
}
