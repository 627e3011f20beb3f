/*
 * Card-style picker that doubles as a pause menu. show(false) presents it before play with only
 * the style choice, and show(true) adds close, info and audio buttons for use mid-game. Picking a
 * style hides the menu. It then either schedules the game start two seconds later and resolves the
 * first jettons, or just clears the pause flag, and finally applies the style. m_WithAllButtons
 * carries the mode from show to the button handlers, and m_TutorialShown tracks which view the
 * info button toggles to.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisualLayerMenu : MonoBehaviour {

    public Button m_CloseBtn;
    public Button m_InfoBtn;
    public Button m_AudioBtn;

    public Button m_OldStyleBtn;
    public Button m_PokerStyleBtn;

    public Text m_OldStyleLbl;
    public Text m_PokerStyleLbl;
    public Text m_SelectInfoLbl;

    public Text m_TutorialAboveLbl;
    public Text m_TutorialBelowLbl;

    private bool m_TutorialShown = false;
    private bool m_WithAllButtons = false;

    private GameController3D m_GameController;

	// Use this for initialization
	void Start () {
        // Start runs once and resets the menu to pre-game mode, so a show call made before Start
        // runs is overridden by it.
        m_WithAllButtons = false;
        // Every handler below goes through this reference, so a GameController3D must exist in the
        // scene when Start runs.
        m_GameController = FindObjectOfType<GameController3D>();

        m_OldStyleBtn.gameObject.SetActive(true);
        m_PokerStyleBtn.gameObject.SetActive(true);
        m_OldStyleLbl.gameObject.SetActive(true);
        m_PokerStyleLbl.gameObject.SetActive(true);
        m_SelectInfoLbl.gameObject.SetActive(true);

        m_CloseBtn.gameObject.SetActive(false);
        m_InfoBtn.gameObject.SetActive(false);
        m_AudioBtn.gameObject.SetActive(false);

        m_TutorialAboveLbl.gameObject.SetActive(false);
        m_TutorialBelowLbl.gameObject.SetActive(false);
    }

    public void show(bool withAllButtons)
    {
        gameObject.SetActive(true);
        m_WithAllButtons = withAllButtons;

        if(withAllButtons)
        {
            m_CloseBtn.gameObject.SetActive(true);
            m_InfoBtn.gameObject.SetActive(true);
            m_AudioBtn.gameObject.SetActive(true);
        }
        else
        {
            m_CloseBtn.gameObject.SetActive(false);
            m_InfoBtn.gameObject.SetActive(false);
            m_AudioBtn.gameObject.SetActive(false);
        }

        m_TutorialShown = false;

        m_OldStyleBtn.gameObject.SetActive(true);
        m_PokerStyleBtn.gameObject.SetActive(true);
        m_OldStyleLbl.gameObject.SetActive(true);
        m_PokerStyleLbl.gameObject.SetActive(true);
        m_SelectInfoLbl.gameObject.SetActive(true);

        m_TutorialAboveLbl.gameObject.SetActive(false);
        m_TutorialBelowLbl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the pause only in mid-game mode; before play, closing just hides the menu.
    /// </summary>
    public void closeBtnPressed()
    {
        gameObject.SetActive(false);

        if(m_WithAllButtons)
        {
            m_GameController.gameProgressPaused = false;
        }
    }

    /// <summary>
    /// Toggles between the style view and the two tutorial labels; the close, info and audio
    /// buttons stay as show set them.
    /// </summary>
    public void infoBtnPressed()
    {
        if (!m_TutorialShown)
        {
            m_TutorialShown = true;

            m_OldStyleBtn.gameObject.SetActive(false);
            m_PokerStyleBtn.gameObject.SetActive(false);
            m_OldStyleLbl.gameObject.SetActive(false);
            m_PokerStyleLbl.gameObject.SetActive(false);
            m_SelectInfoLbl.gameObject.SetActive(false);

            m_TutorialAboveLbl.gameObject.SetActive(true);
            m_TutorialBelowLbl.gameObject.SetActive(true);
        }
        else
        {
            m_TutorialShown = false;

            m_OldStyleBtn.gameObject.SetActive(true);
            m_PokerStyleBtn.gameObject.SetActive(true);
            m_OldStyleLbl.gameObject.SetActive(true);
            m_PokerStyleLbl.gameObject.SetActive(true);
            m_SelectInfoLbl.gameObject.SetActive(true);

            m_TutorialAboveLbl.gameObject.SetActive(false);
            m_TutorialBelowLbl.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Flips the stored audio flag first, then starts or stops background audio to match the new
    /// value.
    /// </summary>
    public void audioBtnPressed()
    {
        m_GameController.gameProgress.audioIsOn = !m_GameController.gameProgress.audioIsOn;
        if(m_GameController.gameProgress.audioIsOn)
        {
            m_GameController.playBackgroundAudio();
        }
        else
        {
            m_GameController.stopBackgroundAudio();
        }
    }

    public void modernStyleBtnPressed()
    {
        gameObject.SetActive(false);

        if (!m_WithAllButtons)
        {
            // Invoke finds the method by name after 2 seconds, so renaming startGameEnvelope means
            // changing this string too.
            Invoke("startGameEnvelope", 2.0f);
            m_GameController.resolveFirstJettons();
        }
        else
        {
            m_GameController.gameProgressPaused = false;
        }
        // The chosen style is applied in both modes.
        m_GameController.changeCardStyle(ECardStyle.POKER_STYLE);
    }

    public void retroStyleBtnPressed()
    {
        gameObject.SetActive(false);

        if (!m_WithAllButtons)
        { 
            Invoke("startGameEnvelope", 2.0f);
            m_GameController.resolveFirstJettons();
        }
        else
        {
            m_GameController.gameProgressPaused = false;
        }
        m_GameController.changeCardStyle(ECardStyle.OLD_STYLE);
    }


    void startGameEnvelope()
    {
        m_GameController.startGame(false);
    }
}
