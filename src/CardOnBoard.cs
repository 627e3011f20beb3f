/*
 * A card object on the table that applies an optional texture when it starts and can show a sparks
 * effect for a given time, turning it off shortly before that time ends.
 */
using UnityEngine;
using System.Collections;

public class CardOnBoard : MonoBehaviour
{
    public ECardValue           m_CardValue;
    public ECardColor           m_CardColor = ECardColor.CLUBS;
    public GameObject           m_SparksEffect;

    public CardOnBoard          m_PokerVariant;
    public Texture              m_MainTexture;

    public ECardColor cardColor
    {
        get
        {
            return m_CardColor;
        }
    }

    public ECardValue cardValue
    {
        get
        {
            return m_CardValue;
        }
    }

    public CardOnBoard pokerVariant
    {
        get
        {
            return m_PokerVariant;
        }
    }

    void Start()
    {
        if (m_MainTexture != null)
            GetComponent<Renderer>().material.mainTexture = m_MainTexture;
    }

    /// <summary>
    /// Each call starts its own timer, so an earlier timer can hide an effect that a later call
    /// restarted.
    /// </summary>
    public void showEffect(float effectDuration)
    {
        m_SparksEffect.gameObject.SetActive(true);
        StartCoroutine ( effectRoutine( effectDuration ) );
    }

    IEnumerator effectRoutine(float duration)
    {
        // Waits 0.2 seconds less than asked, so a duration of 1.0 hides the effect after 0.8
        // seconds.
        yield return new WaitForSeconds(duration - 0.2f);
        hideEffect();
    }

    public void hideEffect()
    {
        m_SparksEffect.gameObject.SetActive(false);
    }

}
