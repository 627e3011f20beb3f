/*
 * Closing the panel hides it and clears the pause flag on whichever 2D or 3D game controller
 * exists in the scene, while the shuffle button forwards to the Dealer's prepareCards.
 */
using UnityEngine;

public class BuyJettonsPanel : MonoBehaviour 
{
    private GameController      m_GameController = null;
    private GameController3D    m_GameController3D = null;
    private Dealer              m_Dealer;

    void Start()
    {
        // Either controller may be missing from the scene, so both are looked up and each is
        // null-checked before use.
        m_GameController = FindObjectOfType<GameController>();
        m_GameController3D = FindObjectOfType<GameController3D>();
        m_Dealer = FindObjectOfType<Dealer> ();
    }

    public void backBtnPressed()
    {
        gameObject.SetActive(false);
        if (m_GameController != null)
            m_GameController.gameProgressPaused = false;
        if (m_GameController3D != null)
            m_GameController3D.gameProgressPaused = false;
    }

    public void shuffleBtnPressed()
    {
        m_Dealer.prepareCards ();
    }
}
