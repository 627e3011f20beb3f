/*
 * Drives a deck of 3D cards across CardSlot positions: dealing it into a stack, running animated
 * shuffles, moving single cards for a round and shifting a row of recently drawn cards. Shuffling
 * is a chain of delayed calls. prepareCards schedules shuffleCards, which builds a random list of
 * phases. Each phase coroutine calls shufflingPhaseEnd, which starts the next phase or finally
 * moves the stack to the round starting slot. Animated coroutines raise dealInProgress while
 * running. Game effects go to whichever of GameController or GameController3D was found at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Dealer : MonoBehaviour
{
    #region SerializedVariables
    [SerializeField]
    private CardDeck m_CardDeck;

    /// <summary>
    /// Slots emptied whenever the deck is gathered back. Every entry must be assigned, since the
    /// gathering loops use them without null checks.
    /// </summary>
    [SerializeField]
    private List<CardSlot> m_CardsTargetSlots = new List<CardSlot>();

    [SerializeField]
    private CardSlot m_InitialSlot;

    [SerializeField]
    private CardSlot m_PickupCardSlot;

    [SerializeField]
    private CardSlot m_StackCardSlot;

    [SerializeField]
    private CardSlot m_DiscardStackCardSlot;

    /// <summary>
    /// Intermediate slot a card passes through on its way from Prior4 to the discard stack in
    /// drawCoroutine.
    /// </summary>
    [SerializeField]
    private CardSlot m_DiscardHoverStackCardSlot;

    /// <summary>
    /// The left/right and top/bottom hand slots hold the two halves of the deck during horizontal
    /// and vertical shuffles.
    /// </summary>
    [SerializeField]
    private CardSlot m_RightHandCardSlot;

    [SerializeField]
    private CardSlot m_LeftHandCardSlot;

    [SerializeField]
    private CardSlot m_TopHandCardSlot;

    [SerializeField]
    private CardSlot m_BottomHandCardSlot;

    [SerializeField]
    private CardSlot m_RoundStartingSlot;

    [SerializeField]
    private CardSlot m_RoundTargetSlot;

    [SerializeField]
    private CardSlot m_CurrentCardSlot;

    /// <summary>
    /// Prior0 to Prior4 hold recently drawn cards, newest in Prior0. drawCoroutine moves each card
    /// one slot along per draw. They are null-checked when gathering but not in drawCoroutine.
    /// </summary>
    [SerializeField]
    private CardSlot m_Prior0CardSlot;

    [SerializeField]
    private CardSlot m_Prior1CardSlot;

    [SerializeField]
    private CardSlot m_Prior2CardSlot;

    [SerializeField]
    private CardSlot m_Prior3CardSlot;

    [SerializeField]
    private CardSlot m_Prior4CardSlot;

    [Tooltip("Kolik druhu michani musi minimalne probehnout")]
    public int m_MinShufflingCount = 1;

    [Tooltip("Kolik druhu michani muze maximalne probehnout")]
    public int m_MaxShufflingCount = 4;

    /// <summary>
    /// Pause in seconds between one phase calling back and the next phase starting.
    /// </summary>
    [Tooltip("Kolik casu mezi jednotlivymi michanimi musi ubehnout")]
    public float m_TimeBetweenShuffling = 0.4f;
    #endregion

    #region PrivateVariables
    /// <summary>
    /// Wait in seconds after each single card move so moves look sequential. Dealing 52 cards takes
    /// at least about 0.52 s.
    /// </summary>
    private const float CARD_STACK_DELAY = 0.01f;
    /// <summary>
    /// Number of animation coroutines currently running. Each adds one at start and removes one at
    /// its end, so overlapping routines add up and zero means no card animation is running.
    /// </summary>
    private int m_DealInProgress = 0;
    private ShufflingFinishedDelegate m_ShufflingFinishedDelegate;
    private bool m_CardsInScene = false;
    private GameController m_GameController;
    private GameController3D m_GameController3D;
    /// <summary>
    /// Phases still to run; callNextShufflingPhase consumes them from the end of the list.
    /// </summary>
    private List<EShufflingType> m_ShufflingShedule = new List<EShufflingType>();
    #endregion

    #region PublicProperties
    public int dealInProgress
    {
        get
        {
            return m_DealInProgress;
        }
        set   
        {
            m_DealInProgress = value;
        }
    }

    public CardSlot roundStartingSlot
    {
        get
        {
            return m_RoundStartingSlot;
        }
    }
    #endregion


    #region Methods

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Either controller may be absent. Later code checks each before use, so a scene can run
        // with only one of them.
        m_GameController = FindObjectOfType<GameController>();
        m_GameController3D = FindObjectOfType<GameController3D>();
    }

    /// <summary>
    /// Vytvoří balíček, usadí ho do startovní pozice a zamíchá
    /// </summary>
    public void prepareCards()
    {
        // The deck is created only on the first call. With the 2D controller it gets a fixed style
        // and no parent; with only the 3D controller it gets that controller's style under the
        // initial slot. Cards are then dealt one by one into the stack. Later calls only gather
        // the existing cards.
        if (!m_CardsInScene)
        {
            if (m_GameController != null)
            {
                m_CardDeck.instantiatePackage(ECardStyle.OLD_STYLE, null);
            }
			else if (m_GameController3D != null)
			{
				m_CardDeck.instantiatePackage(m_GameController3D.m_CardStyle, m_InitialSlot.transform);
			}

			m_CardsInScene = true;

            StartCoroutine(moveCardsToStackRoutine(0, m_CardDeck.cardList.Count, m_StackCardSlot));
        }
        else
        {
            moveAllCardsToStackSlot();
        }

        // Shuffling starts 3 s later, called by name. Renaming shuffleCards breaks this at run
        // time, not at compile time, as with every Invoke string here.
        Invoke("shuffleCards", 3.0f);
    }

    #region delearMoves

    /// <summary>
    /// Does nothing before the deck exists. Resets each card's scale, then gathers all cards on the
    /// round starting slot.
    /// </summary>
    public void moveCardsOutOfScene()
    {
        if (!m_CardsInScene)
            return;
        foreach (Card3D card in m_CardDeck.cardList)
        {
            card.toInitialScale();
        }
        moveAllCardsToUpSlot();
    }


    public void moveCardFromStartingPositionToTargetPosition(ECardColor cardColor, ECardValue cardValue)
    {
        moveParticularCardFromSlotToSlot(cardColor, cardValue, m_RoundStartingSlot, m_RoundTargetSlot);
    }

    /// <summary>
    /// Puts the given card on the round target slot and reports the flip to the controllers 1.5 s
    /// later.
    /// </summary>
    public void moveCardFromFinalSlotToTargetPosition(Card3D card)
    {
        m_RoundTargetSlot.addCard(card);
        Invoke("showCardCalculation", 1.5f);
    }


    /// <summary>
    /// Returns the moved card, or null when no card of that colour and value lies on the round
    /// starting slot.
    /// </summary>
    public Card3D moveCardFromStartingSlotToSomeFinalSlotPosition(ECardColor cardColor, ECardValue cardValue, CardSlot targetSlot)
    {
        return moveParticularCardFromSlotToSlotAndGetCard(cardColor, cardValue, m_RoundStartingSlot, targetSlot);
    }

    #region OldClassicMoves
    /// <summary>
    /// Linear search for the first card matching both colour and value. Returns null when none
    /// matches.
    /// </summary>
    private Card3D getMeCardOnSlot(CardSlot sourceCardSlot, ECardColor cardColor, ECardValue cardValue)
    {
        foreach (Card3D card in sourceCardSlot.cardList)
        {
            if (card.cardColor == cardColor && card.cardValue == cardValue)
            {
                return card;
            }
        }

        return null;
    }

    private Card3D moveParticularCardFromSlotToSlotAndGetCard(ECardColor cardColor, ECardValue cardValue, CardSlot sourceCardSlot, CardSlot targetCardSlot)
    {
        Card3D card = getMeCardOnSlot(sourceCardSlot, cardColor, cardValue); 
        if (card == null)
        {
            Debug.LogError("Dealer.moveParticularCardFromSlotToSlot() -> Card not found! cardColor = " + cardColor + " cardValue = " + cardValue);
            return null;
        }
        targetCardSlot.addCard(card);
        
        return card;
    }

    /// <summary>
    /// Passing false for withCalculaction skips the delayed showCardCalculation call.
    /// </summary>
    public void moveParticularCardFromSlotToSlot(ECardColor cardColor, ECardValue cardValue, CardSlot sourceCardSlot, CardSlot targetCardSlot, bool withCalculaction = true)
    {
        Card3D card = getMeCardOnSlot(sourceCardSlot, cardColor, cardValue);
        if (card == null)
        {
            Debug.LogError("Dealer.moveParticularCardFromSlotToSlot() -> Card not found! cardColor = " + cardColor + " cardValue = " + cardValue);
            return;
        }

        targetCardSlot.addCard(card);
        if (withCalculaction)
        {
            Invoke("showCardCalculation", 1.5f);
        }
    }

    /// <summary>
    /// Coroutine that moves the card to middleTargetSlot, holds it there 2 s, then moves it to the
    /// round starting slot. A missing card is logged and the coroutine ends.
    /// </summary>
    public IEnumerator moveCardFromFinalSlotToSlot(ECardColor cardColor, ECardValue cardValue, CardSlot sourceCardSlot, CardSlot middleTargetSlot)
    {
        Card3D card = getMeCardOnSlot(sourceCardSlot, cardColor, cardValue);
        if (card == null)
        {
            Debug.LogError("Dealer.moveCardFromFinalSlotToSlot() -> Card not found! cardColor = " + cardColor + " cardValue = " + cardValue);
            yield break;
        }
        middleTargetSlot.addCard(card);
        

        yield return new WaitForSeconds(2);
        roundStartingSlot.addCard(card);
    }

    /// <summary>
    /// Notifies each controller found at Start; both are called if both exist.
    /// </summary>
    private void showCardCalculation()
    {
        if (m_GameController != null)
        {
            m_GameController.cardFlipped();
        }
        if (m_GameController3D != null)
        {
            m_GameController3D.cardFlipped();
        }
    }

    /// <summary>
    /// Zajistí aby se v ruce, která osahuje finálové místo, žádná karta neobjevila
    /// </summary>
    public IEnumerator moveCardToDiscardPosition(CardSlot discardSlot, float calculatedJackpot = 10.0f)
    {
        //discardSlot je v tomto pripade ruka prvniho hrace.
        discardSlot.transform.position = new Vector3(discardSlot.transform.position.x, discardSlot.transform.position.y, discardSlot.transform.position.z);
        // Waits 4 s for a positive jackpot (the default 10 counts) and 2 s otherwise. It then
        // hides the 2D win panel and moves the round target slot's top card into discardSlot at
        // the 2D final scale. After 2 s more, each controller closes the round at discardSlot's
        // position, for 6 s or 4 s in all.
        if (calculatedJackpot > 0.0f)
        {
            //nechci aby se manipulovalo s kartami behem probehu výhrů. Probehne waiting na 0.
            yield return new WaitForSeconds(4.0f);
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
        }

        if (m_GameController != null)
        {
            m_GameController.winPanelFor3DCard.hideWinPanel();
        }

        Card3D card = null;

        // If the round target slot is empty, nothing moves, but the round is still closed below.
        if ((card = m_RoundTargetSlot.topCard()) != null)
        {
            discardSlot.addCard(card);
            if (m_GameController != null)
            {
                card.targetScale = m_GameController.cardsFinalScale;
            }
        }
       
        yield return new WaitForSeconds(2.0f);

        if (m_GameController != null)
        {
            m_GameController.closeRound(discardSlot.transform.position); 
        }

        if (m_GameController3D != null)
        {
            m_GameController3D.closeRound(discardSlot.transform.position); 
        }
    }
    #endregion

    #endregion

    #region Shuffling
    /// <summary>
    /// Moves the top card repeatedly until topCard returns null. The loop therefore ends only if
    /// adding a card to the target takes it off the source.
    /// </summary>
    private void moveCardSlotToCardSlot(CardSlot sourceCardSlot, CardSlot targerCardSlot)
    {
        Card3D topCard;
        while ((topCard = sourceCardSlot.topCard()) != null)
        {
            targerCardSlot.addCard(topCard);
        }
    }


    /// <summary>
    /// Builds a fresh random schedule and starts its first phase. It is invoked by name from
    /// prepareCards.
    /// </summary>
    private void shuffleCards()
    {
        // Random.Range with int arguments excludes its maximum, so one is added to reach the
        // configured maximum: the defaults 1 and 4 yield 1 to 4 phases.
        int shufflingCount = Random.Range(m_MinShufflingCount, m_MaxShufflingCount + 1);

        m_ShufflingShedule.Clear();
        for (int i = 0; i < shufflingCount; i++)
        {
            // Even values in 0..99 choose HORIZONTAL and odd values choose VERTICAL, 50 values
            // each, so both types are equally likely.
            int generatedRandom = Random.Range(0, 100);

            if (generatedRandom % 2 == 0)
            {
                m_ShufflingShedule.Add(EShufflingType.HORIZONTAL);
            }
            else
            {
                m_ShufflingShedule.Add(EShufflingType.VERTICAL);
            }
        }
        callNextShufflingPhase();
    }

    /// <summary>
    /// Runs when each phase coroutine finishes. Schedules the next phase after
    /// m_TimeBetweenShuffling or, once the schedule is empty, moves the stack to the round start 2
    /// s later.
    /// </summary>
    private void shufflingPhaseEnd()
    {
        if (m_ShufflingShedule.Count > 0)
        {
            Invoke("callNextShufflingPhase", m_TimeBetweenShuffling);
        }
        else
        {
            Invoke("moveCardsToRoundStart", 2.0f);
        }
    }

    /// <summary>
    /// Final shuffling step. The whole stack moves to the round starting slot, then each present
    /// controller runs hideShufflingForeground with 0.7 on itself.
    /// </summary>
    private void moveCardsToRoundStart()
    {
        moveCardSlotToCardSlot(m_StackCardSlot, m_RoundStartingSlot);
        if (m_GameController != null)
        {
            m_GameController.StartCoroutine(m_GameController.hideShufflingForeground(0.7f));
        }
        if (m_GameController3D != null)
        {
            m_GameController3D.StartCoroutine(m_GameController3D.hideShufflingForeground(0.7f));
        }
    }

    /// <summary>
    /// Souhrn animací po druzích
    /// </summary>
    private void callNextShufflingPhase()
    {
        // Takes the last entry, so the schedule must not be empty. Keeping m_MinShufflingCount at
        // 1 or more ensures at least one phase.
        EShufflingType type = m_ShufflingShedule[m_ShufflingShedule.Count - 1];
        m_ShufflingShedule.RemoveAt(m_ShufflingShedule.Count - 1);

        switch (type)
        {
            case EShufflingType.HORIZONTAL:
                StartCoroutine(shuffleCoroutineHorizontal(shufflingPhaseEnd));
                break;
            // Any value other than HORIZONTAL runs the vertical shuffle.
            case EShufflingType.VERTICAL:
            default:
                StartCoroutine(shuffleCoroutineVertical(shufflingPhaseEnd));
                break;
        }
    }


    /// <summary>
    /// Deals cards with indices start to end - 1 from the deck list into cardSlot, one every
    /// CARD_STACK_DELAY.
    /// </summary>
    private IEnumerator moveCardsToStackRoutine(int start, int end, CardSlot cardSlot)
    {
        dealInProgress++;
        for (int i = start; i < end; i++)
        {
            cardSlot.addCard(m_CardDeck.cardList[i]);

            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        dealInProgress--;
    }

    /// <summary>
    /// Gathers all cards on the pickup slot, waits 0.4 s, then moves one half to the top hand and
    /// the next half to the bottom hand (26 each for 52). With an odd count, one card stays on the
    /// pickup slot. The merge alternates, bottom hand at even i and top hand at odd i, interleaving
    /// the halves.
    /// </summary>
    public IEnumerator shuffleCoroutineVertical(ShufflingFinishedDelegate finishCallback)
    {        
        dealInProgress++;
        moveAllCardsToPickupSlot();

        yield return new WaitForSeconds(0.4f);
        int halfLength = m_CardDeck.cardList.Count / 2;
        for (int i = 0; i < halfLength; i++)
        {            
            m_TopHandCardSlot.addCard(m_PickupCardSlot.topCard());
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < halfLength; i++)
        {            
            m_BottomHandCardSlot.addCard(m_PickupCardSlot.topCard());
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < m_CardDeck.cardList.Count; i++)
        {
            if (i % 2 == 0)
            {
                m_StackCardSlot.addCard(m_BottomHandCardSlot.topCard());
            }
            else
            {
                m_StackCardSlot.addCard(m_TopHandCardSlot.topCard());
            }            
            yield return new WaitForSeconds(CARD_STACK_DELAY);            
        }

        dealInProgress--;
        
        if (finishCallback != null)
        {
            finishCallback();
        }
    }

    /// <summary>
    /// Same timing and sequence as the vertical shuffle but with the left and right hands; the
    /// merge takes the right hand at even i.
    /// </summary>
    public IEnumerator shuffleCoroutineHorizontal(ShufflingFinishedDelegate finishCallback)
    {
        dealInProgress++;
        moveAllCardsToPickupSlot();

        yield return new WaitForSeconds(0.4f);
        int halfLength = m_CardDeck.cardList.Count / 2;
        for (int i = 0; i < halfLength; i++)
        {         
            m_LeftHandCardSlot.addCard(m_PickupCardSlot.topCard());
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < halfLength; i++)
        {
            m_RightHandCardSlot.addCard(m_PickupCardSlot.topCard());
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < m_CardDeck.cardList.Count; i++)
        {
            if (i % 2 == 0)
            {
                m_StackCardSlot.addCard(m_RightHandCardSlot.topCard());                
            }
            else
            {
                m_StackCardSlot.addCard(m_LeftHandCardSlot.topCard());                
            }

            yield return new WaitForSeconds(CARD_STACK_DELAY);            
        }

        dealInProgress--;
        if (finishCallback != null)
        {
            finishCallback();
        }
    }    

    /// <summary>
    /// Jednotlive pripady kvuli animacim
    /// </summary>
    private void moveAllCardsToPickupSlot()
    {
        // Gathers the required slots first, then each optional slot that is assigned, all onto the
        // pickup slot.
        moveCardSlotToCardSlot(m_StackCardSlot, m_PickupCardSlot);
        moveCardSlotToCardSlot(m_RoundStartingSlot, m_PickupCardSlot);
        moveCardSlotToCardSlot(m_RoundTargetSlot, m_PickupCardSlot);

        for (int i = 0; i < m_CardsTargetSlots.Count; i++)
        {
            moveCardSlotToCardSlot(m_CardsTargetSlots[i], m_PickupCardSlot);
        }

        if (m_Prior0CardSlot != null)
        {
            moveCardSlotToCardSlot(m_Prior0CardSlot, m_PickupCardSlot);
        }

        if (m_Prior1CardSlot != null)
        {
            moveCardSlotToCardSlot(m_Prior1CardSlot, m_PickupCardSlot);
        }

        if (m_Prior2CardSlot != null)
        {
            moveCardSlotToCardSlot(m_Prior2CardSlot, m_PickupCardSlot);
        }

        if (m_Prior3CardSlot != null)
        {
            moveCardSlotToCardSlot(m_Prior3CardSlot, m_PickupCardSlot);
        }

        if (m_Prior4CardSlot != null)
        {
            moveCardSlotToCardSlot(m_Prior4CardSlot, m_PickupCardSlot);
        }

        if (m_DiscardStackCardSlot != null)
        {
            moveCardSlotToCardSlot(m_DiscardStackCardSlot, m_PickupCardSlot);
        }

        if (m_CurrentCardSlot != null)
        {
            moveCardSlotToCardSlot(m_CurrentCardSlot, m_PickupCardSlot);
        }
    }

    /// <summary>
    /// Gathers the stack, round and target slots onto the pickup slot. The prior, current and
    /// discard slots keep their cards.
    /// </summary>
    private void moveAllCardsToStackSlot()
    {
        moveCardSlotToCardSlot(m_StackCardSlot, m_PickupCardSlot);
        moveCardSlotToCardSlot(m_RoundStartingSlot, m_PickupCardSlot);
        moveCardSlotToCardSlot(m_RoundTargetSlot, m_PickupCardSlot);
        for (int i = 0; i < m_CardsTargetSlots.Count; i++)
        {
            moveCardSlotToCardSlot(m_CardsTargetSlots[i], m_PickupCardSlot);
        }
    }

    /// <summary>
    /// Gathers the stack, pickup, round target and target slots onto the round starting slot.
    /// </summary>
    private void moveAllCardsToUpSlot()
    {
        moveCardSlotToCardSlot(m_StackCardSlot, m_RoundStartingSlot);
        moveCardSlotToCardSlot(m_PickupCardSlot, m_RoundStartingSlot);
        moveCardSlotToCardSlot(m_RoundTargetSlot, m_RoundStartingSlot);
        for (int i = 0; i < m_CardsTargetSlots.Count; i++)
        {
            moveCardSlotToCardSlot(m_CardsTargetSlots[i], m_RoundStartingSlot);
        }
    }

    /// <summary>
    /// Vybere kartu z vrsku balicku a vykresluje hru
    /// </summary>
    public IEnumerator drawCoroutine()
    {
        // Moves the drawn-card row one step. Prior4's card goes via the hover slot to the discard
        // stack, and each Prior slot takes the previous slot's card. The current card goes to
        // Prior0, and the stack's top card becomes current. Steps run from the far end, so each
        // slot passes its card on before receiving one.
        dealInProgress++;

        // A wait follows only when addCard reports a move, so empty slots add no delay.
        if (m_DiscardHoverStackCardSlot.addCard(m_Prior4CardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }
        if (m_DiscardStackCardSlot.addCard(m_DiscardHoverStackCardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        if (m_Prior4CardSlot.addCard(m_Prior3CardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }
        if (m_Prior3CardSlot.addCard(m_Prior2CardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        if (m_Prior2CardSlot.addCard(m_Prior1CardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        if (m_Prior1CardSlot.addCard(m_Prior0CardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        if (m_Prior0CardSlot.addCard(m_CurrentCardSlot.topCard()))
        {
            yield return new WaitForSeconds(CARD_STACK_DELAY);
        }

        m_CurrentCardSlot.addCard(m_StackCardSlot.topCard());

        // Adds up faceValue of the five Prior slots and the current slot into a local value.
        int collectiveFaceValue = m_Prior0CardSlot.faceValue();
        collectiveFaceValue += m_Prior1CardSlot.faceValue();
        collectiveFaceValue += m_Prior2CardSlot.faceValue();
        collectiveFaceValue += m_Prior3CardSlot.faceValue();
        collectiveFaceValue += m_Prior4CardSlot.faceValue();
        collectiveFaceValue += m_CurrentCardSlot.faceValue();        

        dealInProgress--;
    }    
    #endregion
    #endregion
}
