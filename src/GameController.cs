using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Ridi prubeh hry: losovani karet, sazeni zetonu na herni plan a vyhodnoceni vyher
/// </summary>
public class GameController : MonoBehaviour
{
	//---Public members
	/// <summary>
	/// Tlacitko, kterym se ukonci kolo (ve tvaru mince)
	/// </summary>
	public Button m_CloseRoundBtn;
	/// <summary>
	/// Kolecko u mince (u tlacitka m_CloseRoundBtn), ktere ukazuje zbyvajici cas kola (m_RoundLimit)
	/// </summary>
	public Image m_CloseRoundFill;
	/// <summary>
	/// Tlacitko mince +, na ktere se da kliknout, a otevre se panel pro dokoupeni zetonu
	/// </summary>
	public Button m_GetChipsBtn;
	/// <summary>
	/// Kolecko kolem mince +, ktere ukazuje zbyvajici cas kola
	/// </summary>
	public Image m_GetCoinsFill;
	/// <summary>
	/// Reference na UIText s nadpisem urovne
	/// </summary>
	public Text m_LevelTitleLbl;
	/// <summary>
	/// Reference na UIText s udajem o urovni uzivatele
	/// </summary>
	public Text m_LevelValueLbl;
	/// <summary>
	/// Reference na UIImage s vyplnenim urovne
	/// </summary>
	public Image m_LevelFill;
	/// <summary>
	/// Reference na UIText s nadpisem vyhry
	/// </summary>
	public Text m_WinTitleLbl;
	/// <summary>
	/// Reference na UIText s castkou vyhry
	/// </summary>
	public Text m_WinValueLbl;
	/// <summary>
	/// Reference na UIText s nadpisem stavu uctu
	/// </summary>
	public Text m_BalanceTitleLbl;
	/// <summary>
	/// Reference na UIText s castkou stavu uctu
	/// </summary>
	public Text m_BalanceValueLbl;
	/// <summary>
	/// Reference na UIText s nadpisem penezenky
	/// </summary>
	public Text m_WalletTitleLbl;
	/// <summary>
	/// Reference na UIText s castkou penezenky
	/// </summary>
	public Text m_WalletValueLbl;
	/// <summary>
	/// Jakym zpusobem se prezentuji karty
	/// </summary>
	[Tooltip("Jakym zpusobem se prezentuji karty")]
	public ECardsType m_CardsType;
	/// <summary>
	/// Reference na panel pro nakup zetonu
	/// </summary>
	[Tooltip("Reference na panel pro nakup zetonu")]
	public RectTransform m_GetChipsPanel;
	/// <summary>
	/// Cilovy slot, kam je karta z balicku premistena na plan
	/// </summary>
	[Tooltip("Reference na cilovy slot, kam se presunuje vylosovana karta")]
	public CardSlot m_TargetSlot;
	/// <summary>
	/// Reference na dealera, ktery se stara o michani karet na planu pred losovanim
	/// </summary>
	[Tooltip("Reference na dealera, ktery zacne michat karty")]
	public Dealer m_Dealer;
	/// <summary>
	/// Reference na cerne popredi pri michani
	/// </summary>
	[Tooltip("Reference na cerne popredi pri michani")]
	public Image m_ShufflingForeground;
	//---Public pro 3D karty
	/// <summary>
	/// Win-panel v canvasu
	/// </summary>
	[Tooltip("Win-panel v canvasu pro 3D kartu, kam se zobrazi bonus")]
	public WinPanelFor3DCard m_WinPanelFor3DCard;
	//---Zvuky
	[Header( "Audio" )]
	/// <summary>
	/// Audio-source pro UI eventy
	/// </summary>
	[Tooltip("Audio-source pro UI eventy")]
	public AudioSource m_UIAudio;
	/// <summary>
	/// Audio-source, ve kterem zni odpocet casu kola
	/// </summary>
	public AudioSource m_TimeCountingAudio;
	/// <summary>
	/// Audio-source pro prichozi karty a vysledek kola
	/// </summary>
	public AudioSource m_IncomingCardsAudio;
	/// <summary>
	/// Audio-clip pri otevreni panelu pro nakup zetonu
	/// </summary>
	public AudioClip m_GetCoinsClip;
	/// <summary>
	/// Audio-clip pri ukonceni kola
	/// </summary>
	public AudioClip m_CloseRoundClip;
	/// <summary>
	/// Audio-clip pri kupovani dalsich zetonu
	/// </summary>
	public AudioClip m_JettonsBuyingClip;
	/// <summary>
	/// Audio-clip pro prichozi kartu v kole 1-2
	/// </summary>
	public AudioClip m_IncomingCard1to2Clip;
	/// <summary>
	/// Audio-clip pro prichozi kartu v kole 3-4
	/// </summary>
	public AudioClip m_IncomingCard3to4Clip;
	/// <summary>
	/// Audio-clip pro prichozi kartu v kole 5-6
	/// </summary>
	public AudioClip m_IncomingCard5to6Clip;
	/// <summary>
	/// Audio-clip pro prichozi kartu v kole 7
	/// </summary>
	public AudioClip m_IncomingCard7Clip;
	/// <summary>
	/// Audio-clip pri prohre
	/// </summary>
	public AudioClip m_LoseClip;
	/// <summary>
	/// Audio-clip pri vyhre JEDEN-Z-JEDNE
	/// </summary>
	public AudioClip m_Win1of1Clip;
	/// <summary>
	/// Audio-clip pri vyhre JEDEN-Z-DVOU
	/// </summary>
	public AudioClip m_Win1of2Clip;
	/// <summary>
	/// Audio-clip pri vyhre JEDEN-Z-CTYR
	/// </summary>
	public AudioClip m_Win1of4Clip;
	//---Horni levy, pravy a dolni levy, pravy roh, ktere ohranicuji panel karet
	[Header( "Reference na kotvy ohranicujici cards-panel" )]
	public RectTransform m_CardsPanelTopLeftAnchor;
	public RectTransform m_CardsPanelTopRightAnchor;
	public RectTransform m_CardsPanelBottomLeftAnchor;
	public RectTransform m_CardsPanelBottomRightAnchor;
	//---Zvyraznovaci prefaby
	[Header( "Prefaby pro zvyrazneni pod jednotlivymi zetony" )]
	public Image m_CardHighlight1x;
	public Image m_CardHighlight2xHorizontal;
	public Image m_CardHighlight2xVertical;
	public Image m_CardHighlight4x;
	//---Reference na jednotlive podoby
	[Header( "Prefaby jednotlivych zetonu" )]
	/// <summary>
	/// Reference na 1-zeton
	/// </summary>
	[Tooltip("Reference na 1-zeton")]
	public Jetton m_Jetton1;
	/// <summary>
	/// Reference na 5ti zeton
	/// </summary>
	[Tooltip("Reference na 5ti zeton")]
	public Jetton m_Jetton5;
	/// <summary>
	/// Reference na 10ti zeton
	/// </summary>
	[Tooltip("Reference na 10ti zeton")]
	public Jetton m_Jetton10;
	/// <summary>
	/// Reference na 25ti zeton
	/// </summary>
	[Tooltip("Reference na 20ti zeton")]
	public Jetton m_Jetton25;
	/// <summary>
	/// Reference na 50ti zeton
	/// </summary>
	[Tooltip("Reference na 50ti zeton")]
	public Jetton m_Jetton50;
	/// <summary>
	/// Reference na 100ti zeton
	/// </summary>
	[Tooltip("Reference na 100 zeton")]
	public Jetton m_Jetton100;
	/// <summary>
	/// Reference na 500ti zeton
	/// </summary>
	[Tooltip("Reference na 500ti zeton")]
	public Jetton m_Jetton500;
	/// <summary>
	/// Reference na 1000ti zeton
	/// </summary>
	[Tooltip("Reference na 1000 zeton")]
	public Jetton m_Jetton1000;
	//---Zvyraznovace nejblizsiho mozneho umisteni pro jednotlive zetony
	[Header( "Pozicni napovedy pro nejblizsi mozne umisteni" )]
	public GameObject m_PositionJetton1;
	public GameObject m_PositionJetton5;
	public GameObject m_PositionJetton10;
	public GameObject m_PositionJetton25;
	public GameObject m_PositionJetton50;
	public GameObject m_PositionJetton100;
	public GameObject m_PositionJetton500;
	public GameObject m_PositionJetton1000;
	/// <summary>
	/// Kontejner se vsemi kotvami, kam je jen mozne drzeny zeton umistit
	/// </summary>
	[Tooltip("Kontejner se vsemi kotvami, kam je jen mozne drzeny zeton umistit")]
	public List<GameObject> m_JettonAnchors = new List<GameObject>();
	/// <summary>
	/// Kontejner se vsemi kotvami pro zetony ve spodnim baru
	/// </summary>
	[Tooltip("Kontejner se vsemi kotvami pro zetony ve spodnim baru")]
	public List<JettonHighlight> m_JettonBottomAnchors = new List<JettonHighlight>();
	/// <summary>
	/// Rozptyl v pozici, na kterou umistuju ve WC
	/// </summary>
	[Tooltip("Rozptyl v pozici, na kterou umistuju ve WC")]
	public float m_Dispersion = 0.2f;
	/// <summary>
	/// Finalni meritko, pokud se karta presouva na cilovou pozici na hernim planu
	/// </summary>
	[Tooltip("Finalni meritko, pokud se karta presouva na cilovou pozici na hernim planu")]
	public Vector2 m_CardFinalScale = new Vector2(1f,1f);
	//---Prefaby jednotlivych karet
	[Header("Prefaby jednotlivych karet")]
	/// <summary>
	/// Reference na prefaby kolecek
	/// </summary>
	public List<GameObject> m_RiffleBallCards = new List<GameObject>();
	/// <summary>
	/// Reference na prefaby zelenu
	/// </summary>
	public List<GameObject> m_GreenCards = new List<GameObject>();
	/// <summary>
	/// Reference na prefaby srdcu
	/// </summary>
	public List<GameObject> m_HeartsCards = new List<GameObject>();
	/// <summary>
	/// Reference na prefaby zaludu
	/// </summary>
	public List<GameObject> m_AcornsCards = new List<GameObject>();
	//---Reference na sloty, do kterych se odkladaji vytazene karty
	[Header("Reference na odkladani vytazenych karet")]
	/// <summary>
	/// Pozice na kterou se odkladaji vytazene karty
	/// </summary>
	public List<CardSlot> m_JackpotCardsPosition = new List<CardSlot>();
	/// <summary>
	/// Rubove strany prichozi karty
	/// </summary>
	[Header("Parametry prichozi karty")]
	[Tooltip("Nekolik druhu rubu jednotlivych karet")]
	public List<Sprite> m_CardsBacks = new List<Sprite>();
	/// <summary>
	/// Jak dlouho ma prichozi karta letet od balicku do herniho planu
	/// </summary>
	[Tooltip("Jak dlouho ma prichozi karta letet")]
	public float m_IncomingCardDuration = 1f;
	/// <summary>
	/// Jak dlouho trva otoceni prichozi karty
	/// </summary>
	[Tooltip("Jak dlouho ma trvat efekt otoceni karty")]
	public float m_FlippingDuration = 0.5f;
	/// <summary>
	/// Jak dlouho ma prichozi karta letet, kdyz odleta na cilovou pozici okolo herniho planu
	/// </summary>
	[Tooltip("Jak dlouho ma trvat presun na cilovou pozici vedle herniho planu")]
	public float m_ToFinalPositionDuration = 0.5f;
	/// <summary>
	/// Reference na vsechny karty, ktere jsou umisteny na hernim plane
	/// </summary>
	[Tooltip("Jednotlive karty na stole")]
	public List<CardOnBoard> m_CardsOnBoard = new List<CardOnBoard>();
	//---Parametry hry
	[Header("Parametry hry")]
	/// <summary>
	/// Kolik sekund trva jedno kolo
	/// </summary>
	[Tooltip("Trvani jednoho kola v sekundach")]
	public int m_RoundLimit = 10;
	/// <summary>
	/// Jak velka je prichozi karta, ktera se zobrazuje na herni ploche
	/// </summary>
	[Tooltip("Jaky je inicialni scale prichozi karty z balicku")]
	public float m_IncomingCardScale = 1.5f;

	//---Private members
	/// <summary>
	/// Zvyraznovace moznych pozic jednotlivych zetonu na hernim planu
	/// </summary>
	private List<GameObject> m_JettonPlacementVisualisers = new List<GameObject>();
	/// <summary>
	/// Nejblizsi kotva k prave presouvanemu zetonu
	/// </summary>
	private CatchAnchor m_NearestAnchor;
	/// <summary>
	/// Reference na script s rozmerem karet na planu
	/// </summary>
	private PanelLayouting m_PanelLayouting;
	/// <summary>
	/// Blokuju odpocet kola, dokud je otevreny panel "m_GetChipsPanel"
	/// </summary>
	private bool m_GameProgressPaused;
	/// <summary>
	/// Pozice, ze ktere vyleta prichozi karta
	/// </summary>
	private Vector2 m_IncomingCardStartingPosition;
	/// <summary>
	/// Reference na prave vylosovanou kartu
	/// </summary>
	private CardInner m_CardOnTop;
	/// <summary>
	/// Bilance hry
	/// </summary>
	private float m_BalanceValue;
	/// <summary>
	/// Stav penezenky
	/// </summary>
	private float m_WalletValue;
	/// <summary>
	/// Hodnota vyhry
	/// </summary>
	private float m_WinValue;
	/// <summary>
	/// Informuje me, jestli hrac ukoncil kolo
	/// </summary>
	private bool m_RoundClosedByPlayer;
	/// <summary>
	/// Reference na prichozi kartu
	/// </summary>
	[Tooltip("Reference na prichozi kartu")]
	public IncomingCard m_IncomingCard;
	/// <summary>
	/// Zetony umistene na hernim planu
	/// </summary>
	private List<Jetton> m_JettonsInGame = new List<Jetton>();
	/// <summary>
	/// Prirazeni hodnoty zetonu k indexu kotvy ve spodnim baru, dynamicky se meni
	/// </summary>
	private Dictionary<int, int> m_Jettons2BottomAnchors = new Dictionary<int, int>();
	/// <summary>
	/// Priznak, ze probiha losovani karty
	/// </summary>
	bool m_CastingLotsInProgress;
	#region Properties
	public bool castingLotsInProgress
	{
		get
		{
			return m_CastingLotsInProgress;
		}
		set
		{
			m_CastingLotsInProgress = value;
		}
	}
	/// <summary>
	/// Finalni meritko pro kartu na hernim plane
	/// </summary>
	public Vector3 cardsFinalScale
	{
		get
		{
			return new Vector3( m_CardFinalScale.x, m_CardFinalScale.y, 1f );
		}
	}
	/// <summary>
	/// Pokud je hra pozastavena, odpocet kola nepokracuje
	/// </summary>
	public bool gameProgressPaused
	{
		get
		{
			return m_GameProgressPaused;
		}
		set
		{
			m_GameProgressPaused = value;
		}
	}
	/// <summary>
	/// Aktualni stav penezenky
	/// </summary>
	public float walletValue
	{
		get
		{
			return m_WalletValue;
		}
		set
		{
			m_WalletValue = value;
			// Setting the wallet through this property also refreshes its label, whereas writing
			// the field directly does not.
			setWalletValue();
		}
	}
	/// <summary>
	/// Win-panel v canvasu pro 3D kartu, kam se zobrazi bonus 
	/// </summary>
	public WinPanelFor3DCard winPanelFor3DCard
	{
		get
		{
			return m_WinPanelFor3DCard;
		}
	}
	/// <summary>
	/// Zamichany balicek karet pripravenych k losovani
	/// </summary>
	private List<CardInner> m_ReadyCards = new List<CardInner>();
	/// <summary>
	/// Karty, ktere jsou aktualne odlozene okolo herni plochy (musim si je uchovavat, protoze je musim znicit)
	/// </summary>
	private List<Card> m_CardsAround = new List<Card>();
	/// <summary>
	/// Casovac
	/// </summary>
	private DateTime m_NextSecondTime = DateTime.MaxValue;
	/// <summary>
	/// Pocitadlo kol
	/// </summary>
	private int m_RoundsCounter = 1;
	#endregion

	/// <summary>
	/// Pri startu aplikace nastavim fill na nulu, protoze je naplneny na 100%
	/// </summary>
	void Start ()
	{
		//1.) Vynuluju vyplneni urovne
		m_LevelFill.fillAmount = 0f;
		//3.) Instance PanelLayoutingu pro rozmer karet
		m_PanelLayouting = FindObjectOfType<PanelLayouting>();
		//4.) Za dve sekundy spustim hru
		Invoke( "startGameEnvelope", 2f );
		//5.) Zatim se zvyraznovace skryvaji
		m_JettonPlacementVisualisers.Add( m_PositionJetton1 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton5 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton10 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton25 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton50 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton100 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton500 );
		m_JettonPlacementVisualisers.Add( m_PositionJetton1000 );
		hideAllPlacementVisualisers();
		//6.) Ze ktere pozice vyleta prichozi karta
		m_IncomingCardStartingPosition = m_IncomingCard.transform.position;
		// The incoming card takes its size from the board card size, so PanelLayouting must exist
		// in the scene.
		m_IncomingCard.GetComponent<RectTransform>().sizeDelta = m_PanelLayouting.cardSize;
		//7.) Zobrazim panel pro nakup zetonu
		getChipsBtnPressed( true );
	}

	private void FixedUpdate()
	{
	}

	/// <summary>
	/// Startovni metoda, ktera slouzi k restartu hry taky
	/// </summary>
	public void startGame()
	{
		m_RoundsCounter = 1;
		m_LevelValueLbl.text = "1";
		m_WinValueLbl.text = "0 $";
		m_BalanceValueLbl.text = "0 $";
		m_BalanceValue = 0f;
		m_WinValue = 0f;
		// The deck is reshuffled each game before old discards are destroyed and the first round
		// starts.
		prepareCards();
		if (m_CardsType == ECardsType.Envelope)
		{
			for ( int i = 0; i < m_CardsAround.Count; ++i )
			{
				Destroy( m_CardsAround[i].gameObject );
			}
			m_CardsAround.Clear();
		}
		startRound();
	}

	/// <summary>
	/// Zavola se zvuk z nejakeho UI eventu
	/// </summary>
	public void playAudio( ESoundType type )
	{
		//1.) Stisknut button close-round
		if ( type == ESoundType.CLOSE_ROUND )
		{
			m_UIAudio.clip = m_CloseRoundClip;
			m_UIAudio.Play();
		}
		//2.) Stisknut button get-coins
		else if ( type == ESoundType.GET_COINS )
		{
			m_UIAudio.clip = m_GetCoinsClip;
			m_UIAudio.Play();
		}
		//3.) Nakup novych zetonu
		else if ( type == ESoundType.JETTONS_BUYING )
		{
			m_UIAudio.clip = m_JettonsBuyingClip;
			m_UIAudio.Play();
		}
		else if ( type == ESoundType.INCOMING_CARD_1to2 )
		{
			m_IncomingCardsAudio.clip = m_IncomingCard1to2Clip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.INCOMING_CARD_3to4 )
		{
			m_IncomingCardsAudio.clip = m_IncomingCard3to4Clip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.INCOMING_CARD_5to6 )
		{
			m_IncomingCardsAudio.clip = m_IncomingCard5to6Clip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.INCOMING_CARD_7 )
		{
			m_IncomingCardsAudio.clip = m_IncomingCard7Clip;
			m_IncomingCardsAudio.Play();
		}
		else if (type == ESoundType.LOSE)
		{
			m_IncomingCardsAudio.clip = m_LoseClip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.WIN_1of1 )
		{
			m_IncomingCardsAudio.clip = m_Win1of1Clip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.WIN_1of2 )
		{
			m_IncomingCardsAudio.clip = m_Win1of2Clip;
			m_IncomingCardsAudio.Play();
		}
		else if ( type == ESoundType.WIN_1of4 )
		{
			m_IncomingCardsAudio.clip = m_Win1of4Clip;
			m_IncomingCardsAudio.Play();
		}
	}

	/// <summary>
	/// Zobrazeni popredi
	/// </summary>
	/// <param name="duration"></param>
	/// <returns></returns>
	private IEnumerator showShufflingForeground( float duration )
	{
		m_ShufflingForeground.transform.SetAsLastSibling();
		m_ShufflingForeground.gameObject.SetActive( true );
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0f );
		float elapsedTime = 0; //1.) Casova jednotka

		while ( elapsedTime < duration )
		{
			// The foreground fades from transparent up to 0.7 alpha. It is never fully opaque.
			m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, ( elapsedTime / duration ) * 0.7f );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, ( elapsedTime / duration ) * 0.7f );
	}

	/// <summary>
	/// Skryti popredi
	/// </summary>
	/// <param name="duration"></param>
	/// <returns></returns>
	public IEnumerator hideShufflingForeground( float duration )
	{
		m_ShufflingForeground.transform.SetAsLastSibling();
		m_ShufflingForeground.gameObject.SetActive( true );
		// The fade starts from alpha 1 but immediately drops toward 0.7 on the first frame.
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 1f );
		float elapsedTime = 0; //1.) Casova jednotka

		while ( elapsedTime < duration )
		{
			m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0.7f * ( 1f - ( elapsedTime / duration ) ) );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0f );
		m_ShufflingForeground.gameObject.SetActive( false );
		// The next card is drawn 1 second after the foreground has faded out.
		Invoke("getMeNextCard", 1f);
	}

	/// <summary>
	/// Zacina kolo
	/// </summary>
	private void startRound()
	{
		//1.) Povolim hraci vyuzit tlacitka, ktere jsou u odpocitavani aktivni
		m_GetChipsBtn.interactable = true;
		m_CloseRoundBtn.interactable = true;
		//2.) Spustim odpocet kola
		m_TimeCountingAudio.Stop();
		StartCoroutine( timeCounting() );
		Jetton[] jettons = FindObjectsOfType<Jetton>();
		for (int i = 0; i < jettons.Length; ++i )
		{
			jettons[i].interactable = true;
		}
	}

	/// <summary>
	/// Vyhodnoti vyhru a prohru za zetony umistene na hernim planu
	/// </summary>
	private void calculateJackpot()
	{
		float jackpotHigh = 0f;
		float jackpotLow = 0f;
		int countOfFoundCards = 0;
		foreach ( Jetton jetton in m_JettonsInGame )
		{
			float winFactor = 2f;
			// The multiplier grows with the round: rounds 1-2 pay 2x, 3-4 pay 3x, 5-6 pay 4x, and
			// round 7 and any later round pay 10x.
			if ( m_RoundsCounter == 1 || m_RoundsCounter == 2 )
			{
				winFactor = 2f;
            }
			else if ( m_RoundsCounter == 3 || m_RoundsCounter == 4 )
			{
				winFactor = 3f;
            }
			else if ( m_RoundsCounter == 5 || m_RoundsCounter == 6 )
			{
				winFactor = 4f;
            }
			else
			{
				winFactor = 10f;
			}
			List<GameObject> highlightedCards = jetton.catchAnchor.cardsBelow;
			
			bool cardRight = false;
			foreach (GameObject oneCard in highlightedCards )
			{
				CardOnBoard tempCard = oneCard.GetComponent<CardOnBoard>();
				if (tempCard.cardColor == m_CardOnTop.cardColor && tempCard.cardValue == m_CardOnTop.cardValue)
				{
					cardRight = true;
				}
			}
			if (cardRight)
			{
				// Sums the covered cards of the winning chips; it picks the result sound below, so
				// 0 means no chip won.
				countOfFoundCards += highlightedCards.Count;
				// The stake is split evenly across the covered cards before the multiplier.
				// Example: a 10 chip on 4 cards in round 3 pays 3 * (10 / 4) = 7.5.
				float jettonWin = winFactor * ( ( float ) jetton.value / ( float ) highlightedCards.Count );
				jackpotHigh += jettonWin;
				m_WalletValue += jettonWin;
				// The payout is truncated to whole chips here, so 7.5 produces chips worth 7 while
				// the wallet was credited with 7.5.
				List<int> newJettonsAccordingToValue = GenerateJettonsAccordingToValue( ( int ) jettonWin );
				fillJettonsBarWith(newJettonsAccordingToValue, jetton);
				float valueOfAllJettons = 0;
				Jetton[] allJettons = FindObjectsOfType<Jetton>();
				for (int i = 0; i < allJettons.Length; ++i )
				{
					valueOfAllJettons += allJettons[i].value;
				}
				// Any wallet amount not yet backed by chips on the table is turned into new chips.
				// The gap must be at least 1 because chips exist only in whole values.
				if ( m_WalletValue - valueOfAllJettons >= 1f )
				{
					int restOfMoney = (int)( m_WalletValue - valueOfAllJettons );
					List<int> restOfNewJettonsAccordingToValue = GenerateJettonsAccordingToValue( restOfMoney );
					fillJettonsBarWith( restOfNewJettonsAccordingToValue, jetton );
				}
			}
			else
			{
				jackpotLow += (float)jetton.value;
            }
		}
		if ( countOfFoundCards == 0 )
		{
			playAudio( ESoundType.LOSE );
		}
		else if ( countOfFoundCards == 1 )
		{
			playAudio( ESoundType.WIN_1of1 );
		}
		else if ( countOfFoundCards == 2 )
		{
			playAudio( ESoundType.WIN_1of2 );
		}
		else
		{
			playAudio( ESoundType.WIN_1of4 );
		}
		//1.) Po poslednim (7.) kole se zetony z herniho planu odstrani
		if ( m_RoundsCounter == 7 )
		{
			foreach (Jetton eachJetton in m_JettonsInGame )
			{
				StartCoroutine(eachJetton.scratchMe(0.5f));
			}
			hideAllPlacementVisualisers();
			m_JettonsInGame.Clear();
			castingLotsInProgress = false;
		}
		if (m_CardsType == ECardsType._3D)
		{
			m_WinPanelFor3DCard.showWinPanel(new Vector2(m_TargetSlot.transform.position.x, m_TargetSlot.transform.position.y - 1.5f), jackpotHigh);
		}
		else
		{
			m_IncomingCard.showWinPanel(jackpotHigh);
		}
		// The balance loses the full stake of every losing chip and gains the payout of every
		// winning chip.
		m_BalanceValue -= (jackpotLow);
		m_BalanceValue += (jackpotHigh);
		setBalanceValue();
		setJackpotValue(jackpotHigh);
		setWalletValue();
	}

	/// <summary>
	/// Ukonci kolo po presunu prichozi karty na cilovou pozici
	/// </summary>
	/// <param name="finalPosition">Na kterou pozici se ma prichozi karta presunout</param>
	public void closeRound(Vector2 finalPosition)
	{
		//1.) Pokud jsou karty typu envelope, instantiuji kartu vedle herniho planu
		if ( m_CardsType == ECardsType.Envelope )
		{
			Card card = Instantiate( getMeCardPrefabFor( m_CardOnTop ) );
			card.transform.SetParent( transform );
			// The copy is inserted below the lowest chip so it draws underneath the chips.
			card.transform.SetSiblingIndex( lowestJettonSiblingIndex() );
			card.transform.position = finalPosition;
			card.transform.localScale = new Vector3(1f,1f,1f);
			m_CardsAround.Add(card);
			//2.) Resetuju incomingCard a vracim ji na start
			m_IncomingCard.resetIncomingCard();
			m_IncomingCard.transform.position = m_IncomingCardStartingPosition;
			m_IncomingCard.transform.localScale = new Vector3(m_IncomingCardScale, m_IncomingCardScale, 1f);
		}
		//3.) Posunu counter a pokud je kolo mensi nez 8, pokracuji dalsi kartou, jinak zacnu novou hru
		m_RoundsCounter++;
		// Seven cards are drawn per game. After the 7th the counter reaches 8 and a new game
		// begins.
		if ( m_RoundsCounter < 8 )
		{
			getMeNextCard();
		}
		else
		{
			//1.) U 3D karet odklidim karty ze sceny
            if (m_CardsType == ECardsType._3D)
            {
				m_Dealer.moveCardsOutOfScene();
            }
			// The purchase panel is opened first, which pauses the countdown that startGame starts
			// for the next game.
			getChipsBtnPressed(true);
			startGame();
		}
	}

	/// <summary>
	/// Odpocitavani casu kola, kolo skonci po vyprseni limitu nebo stiskem closeRoundBtnPressed();
	/// </summary>
	private IEnumerator timeCounting()
	{
		float elapsedTime = 0; //Casova jednotka 
		while ( elapsedTime < m_RoundLimit && !m_RoundClosedByPlayer )
		{
            // While the purchase panel is open, elapsedTime does not advance, so the round timer
            // freezes instead of restarting.
            if (m_GameProgressPaused )
            {
				yield return new WaitForEndOfFrame();
            }
            else
			{
				if ( !m_TimeCountingAudio.isPlaying )
				{
					m_TimeCountingAudio.Play();
				}
				elapsedTime += Time.deltaTime;
				float rate = elapsedTime / m_RoundLimit;
				// The fill is snapped down to tenths, so the ring shrinks in ten steps. Example:
				// rate 0.37 gives 1 - 0.3 = 0.7.
				float secondsRate = 1f - ( ( int ) ( rate * 10f ) / 10f );
				m_CloseRoundFill.fillAmount = secondsRate;
				m_GetCoinsFill.fillAmount = secondsRate;
				yield return new WaitForEndOfFrame();
			}
		}
		//2.) Kolo skoncilo, vynuluju odpocet a zablokuju tlacitka i zetony
		m_CloseRoundFill.fillAmount = 0f;
		m_GetCoinsFill.fillAmount = 0f;
		m_CloseRoundBtn.interactable = false;
		m_GetChipsBtn.interactable = false;
		// The player flag is cleared here so the next round's countdown does not end at once.
		m_RoundClosedByPlayer = false;
		// Set when the countdown ends; it is cleared only after the round 7 evaluation in
		// calculateJackpot.
		castingLotsInProgress = true;
		m_TimeCountingAudio.Stop();
		Jetton[] allJettons = FindObjectsOfType<Jetton>();
		for (int i = 0; i < allJettons.Length; ++i )
		{
			// Every chip, on the board or in the bar, is sent back and locked until the next round
			// enables them again.
			allJettons[i].moveJettonBack();
			allJettons[i].interactable = false;
		}
		//3.) Ztmavim popredi
		StartCoroutine( showShufflingForeground( 0.5f ) );
		//4.) Pokud jsou karty 3D, dealer zamicha karty
		if (m_CardsType == ECardsType._3D)
		{
			m_Dealer.prepareCards();
		}
		else
		{
			getMeNextCard();
		}
	}

	/// <summary>
	/// Zobraz aktualni penezenku
	/// </summary>
	private void setWalletValue()
	{
		m_WalletValueLbl.text = m_WalletValue + "$";
	}
	/// <summary>
	/// Zobraz stav uctu
	/// </summary>
	public void setBalanceValue()
	{
		if(m_BalanceValue < 0f)
		{
			m_BalanceValueLbl.color = new Color(215f / 255f, 38f / 255f, 42f / 255f);
			m_BalanceValueLbl.text = m_BalanceValue + "$";
        }
        else
		{
			m_BalanceValueLbl.color = new Color(17f / 255f, 85f / 255f, 34f / 255f);
			m_BalanceValueLbl.text = "+" + m_BalanceValue + "$";
		}
    }
	/// <summary>
	/// Zobraz stav vyhry
	/// </summary>
	public void setJackpotValue(float jackpotHigh)
	{
		// The win label shows the running total for the game, not the payout of this round.
		m_WinValue += jackpotHigh;
		if (jackpotHigh < 0f)
		{
			m_WinValueLbl.color = new Color(215f / 255f, 38f / 255f, 42f / 255f);
			m_WinValueLbl.text = "-" + m_WinValue + "$";
        }
        else
		{
			m_WinValueLbl.color = new Color(17f / 255f, 85f / 255f, 34f / 255f);
			m_WinValueLbl.text = "+" + m_WinValue + "$";
		}
	}

	/// <summary>
	/// Start hry
	/// </summary>
	public void startGameEnvelope()
	{
		//1.) Spustim hru
		startGame();
	}

	/// <summary>
	/// Stisknut button close-round, ukoncim kolo
	/// </summary>
	public void closeRoundBtnPressed()
	{
		Debug.Log( "CloseRoundBtnPressed()" );
		m_TimeCountingAudio.Stop();
		m_RoundClosedByPlayer = true;
		playAudio( ESoundType.CLOSE_ROUND );
	}

	/// <summary>
	/// Stisknut button pro dokup zetonu, zaroven vyuzivam pro spusteni get-chips panelu
	/// </summary>
	/// <param name="programmatically">True, pokud metodu spoustim programove; pak se nic neloguje</param>
	public void getChipsBtnPressed(bool programmatically)
	{
		if ( !programmatically )
		{
			Debug.Log( "GetChipsBtnPressed()" );
		}
		playAudio( ESoundType.GET_COINS );
		//1.) Pustim get-chips-panel vepredu a pozastavim hru
		m_GetChipsPanel.SetAsLastSibling();
		m_GameProgressPaused = true;
		m_GetChipsPanel.gameObject.SetActive( true );
	}

	/// <summary>
	/// Vrati prefab karty podle barvy a hodnoty
	/// </summary>
	/// <param name="innerCard">Barva a hodnota karty</param>
	public Card getMeCardPrefabFor( CardInner innerCard )
	{
		List<GameObject> currentPack = null;
		if ( innerCard.cardColor == ECardColor.CLUBS )
		{
			currentPack = m_AcornsCards;
        }
		else if (innerCard.cardColor == ECardColor.SPADES)
		{
			currentPack = m_GreenCards;
		}
		else if ( innerCard.cardColor == ECardColor.HEARTS )
		{
			currentPack = m_HeartsCards;
		}
		else if ( innerCard.cardColor == ECardColor.DIAMONDS )
		{
			currentPack = m_RiffleBallCards;
		}
		// An unknown colour returns null, and the caller would then fail in Instantiate.
		if (currentPack == null )
		{
			return null;
		}
		//1.) Podle hodnoty karty vyberu prefab z balicku dane barvy
		if ( innerCard.cardValue == ECardValue._7 )
		{
			return( currentPack[ 0 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._8 )
		{
			return ( currentPack[ 1 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._9 )
		{
			return ( currentPack[ 2 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._10 )
		{
			return ( currentPack[ 3 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._11 )
		{
			return ( currentPack[ 4 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._12 )
		{
			return ( currentPack[ 5 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._KING )
		{
			return ( currentPack[ 6 ].GetComponent<Card>() );
		}
		else if ( innerCard.cardValue == ECardValue._ACE )
		{
			return ( currentPack[ 7 ].GetComponent<Card>() );
		}
		return null;
	}

	/// <summary>
	/// Rozklad zetonu
	/// </summary>
	/// <param name="jetton"></param>
	public void makeJettonDecomposition(Jetton jetton)
	{
		// A 1-chip cannot be split, so it returns before the scratch effect and is not destroyed.
		if (jetton.value == 1)
		{
			return;
        }
		else if ( jetton.value == 5 )
		{
			// The chip is removed from the board list before its replacements are made, so the
			// split chip is no longer evaluated.
			m_JettonsInGame.Remove( jetton );
			fillJettonsBarWith(new List<int>(new int[]{ 1, 1, 1, 1, 1 }), jetton );
        } 
		else if (jetton.value == 10)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 5, 5 }), jetton);
		}
		else if (jetton.value == 25)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 10, 10, 5 }), jetton);
		}
		else if (jetton.value == 50)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 25, 25 }), jetton);
		}
		else if (jetton.value == 100)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 50, 50 }), jetton);
		}
		else if (jetton.value == 500)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 100, 100, 100, 100, 100 }), jetton);
		}
		else if (jetton.value == 1000)
		{
			m_JettonsInGame.Remove(jetton);
			fillJettonsBarWith(new List<int>(new int[] { 500, 500 }), jetton);
		}
		// The original chip is scratched after its smaller replacements appear from its position.
		StartCoroutine(jetton.scratchMe(0.4f));
	}

	/// <summary>
	/// Pokud je zeton presouvan nad hernim planem, zvyrazni se kotva, na kterou aktualne miri
	/// </summary>
	/// <param name="jetton"></param>
	public void showMeJettonsAnchorInCardPanel(Jetton jetton)
	{
		//1.) Vsechny je skryju
		hideAllPlacementVisualisers();
		float w = m_CardsPanelTopRightAnchor.transform.position.x - m_CardsPanelTopLeftAnchor.transform.position.x;
        float h = m_CardsPanelTopLeftAnchor.transform.position.y - m_CardsPanelBottomLeftAnchor.transform.position.y;
		// The board rectangle starts at the bottom-left anchor and spans the top edge width and
		// left edge height. This assumes the panel is axis-aligned.
		if (new Rect(m_CardsPanelBottomLeftAnchor.transform.position, new Vector2(w,h)).Contains(jetton.transform.position))
		{ 
			// Only chips over the board search for an anchor. Outside it the anchor is cleared, so
			// the drop returns the chip to the bar.
			m_NearestAnchor = getMeNearestAnchorForJettonPosition( new Vector2( jetton.transform.position.x, jetton.transform.position.y ) );
			//3.) Ukazu zvyraznovac na nejblizsi kotve
			GameObject jettonAnchorVisualiser = positionAnchorVisualiser( jetton );
			jettonAnchorVisualiser.gameObject.SetActive( true );
			jettonAnchorVisualiser.transform.position = m_NearestAnchor.transform.position;
        }
        else
		{
			m_NearestAnchor = null;
		}
	}

	/// <summary>
	/// Zeton byl pusten; pokud je nad hernim planem, umisti se na nejblizsi kotvu, jinak se vrati do spodniho baru
	/// </summary>
	/// <param name="jetton"></param>
	public void jettonDropped( Jetton jetton )
	{
		//1.) Nejaka kotva je nalezena
		if (m_NearestAnchor != null )
		{
			//1.) Presunu zeton na kotvu
			StartCoroutine(jetton.moveJettonToPositionCoroutine(new Vector2(m_NearestAnchor.transform.position.x, m_NearestAnchor.transform.position.y), 0.3f, false));
			//2.) Zaregistruju zeton jako umisteny na hernim planu
			if ( !m_JettonsInGame.Contains( jetton ) )
			{
				m_JettonsInGame.Add( jetton );
			}
			jetton.catchAnchor = m_NearestAnchor;
			jetton.jettonIsDown = false;
			//3.) Podle poctu karet pod kotvou vytvorim zvyrazneni karet
			Image highlight = null;
			if ( m_NearestAnchor.cardsBelowCount == 1 )
			{
				highlight = Instantiate( m_CardHighlight1x );
				RectTransform rectTransform = highlight.GetComponent<RectTransform>();
				rectTransform.sizeDelta = m_PanelLayouting.cardSize;
				jetton.jettonOnCards( 1 );
			}
			else if ( m_NearestAnchor.cardsBelowCount == 2 && m_NearestAnchor.horizontal2Cards )
			{
				highlight = Instantiate( m_CardHighlight2xHorizontal );
				RectTransform rectTransform = highlight.GetComponent<RectTransform>();
				rectTransform.sizeDelta = new Vector2( m_PanelLayouting.cardSize.x * 2, m_PanelLayouting.cardSize.y );
				jetton.jettonOnCards( 2 );
			}
			else if ( m_NearestAnchor.cardsBelowCount == 2 && !m_NearestAnchor.horizontal2Cards )
			{
				highlight = Instantiate( m_CardHighlight2xVertical );
				RectTransform rectTransform = highlight.GetComponent<RectTransform>();
				rectTransform.sizeDelta = new Vector2( m_PanelLayouting.cardSize.x, m_PanelLayouting.cardSize.y * 2 );
				jetton.jettonOnCards( 2 );
			}
			// This is a separate if rather than an else-if. An anchor covering any other number of
			// cards leaves the highlight null.
			if ( m_NearestAnchor.cardsBelowCount == 4 )
			{
				highlight = Instantiate( m_CardHighlight4x );
				RectTransform rectTransform = highlight.GetComponent<RectTransform>();
				rectTransform.sizeDelta = new Vector2( m_PanelLayouting.cardSize.x * 2, m_PanelLayouting.cardSize.y * 2 );
				jetton.jettonOnCards( 4 );
			}
			//3.) Zvyrazneni umistim pod zetony
			highlight.transform.SetParent( transform );
			int siblingIndex = lowestJettonSiblingIndex();
			highlight.transform.SetSiblingIndex( siblingIndex );
			highlight.transform.localScale = new Vector3(1f,1f,1f);
			highlight.transform.position = new Vector3( m_NearestAnchor.transform.position.x, m_NearestAnchor.transform.position.y, m_NearestAnchor.transform.position.z );
			//4.) Zeton si pamatuje svoje zvyrazneni
			jetton.cardsHightlight = highlight;
		}
		//2.) Zadna kotva neni, presunu zeton zpet do baru
		else
		{
			Vector2 positionAtBottomPanel = getMeBottomPanelPositionForJettonValue( jetton.value );
			StartCoroutine(jetton.moveJettonToPositionCoroutine(new Vector2(positionAtBottomPanel.x, positionAtBottomPanel.y), 0.3f, false));
			if ( m_JettonsInGame.Contains( jetton ) )
			{
				m_JettonsInGame.Remove( jetton );
			}
			if (jetton.catchAnchor != null )
			{
				jetton.catchAnchor = null;
			}
			jetton.jettonIsDown = true;
			//3.) Odstranim zvyrazneni karet
			if (jetton.cardsHightlight != null)
			{
				Destroy(jetton.cardsHightlight.gameObject);
                jetton.cardsHightlight = null;
            }
		}
	}

	/// <summary>
	/// Vrati nejnizsi sibling index zetonu, aby se karty a zvyrazneni vykreslily pod zetony
	/// </summary>
	/// <returns>Nejnizsi sibling index zetonu</returns>
	private int lowestJettonSiblingIndex()
	{
		// 1000 is the fallback when no child is tagged "Jetton", and SetSiblingIndex then clamps
		// it to the last position.
		int index = 1000;
		foreach ( Transform eachTransform in transform )
		{
			if ( eachTransform.tag == "Jetton" && eachTransform.GetSiblingIndex() < index )
			{
				index = eachTransform.GetSiblingIndex();
			}
		}
		return index;
	}

	/// <summary>
	/// Spocita hodnotu predaneho seznamu hodnot zetonu
	/// </summary>
	/// <param name="jettons">Seznam predavanych hodnot zetonu</param>
	/// <returns>Celkova vypoctena suma, napr. 20+20+30 = 70</returns>
	public static int OverallJettonsValue(List<int> jettons)
	{
		int overallValue = 0;
		foreach (int eachJetton in jettons)
		{
			overallValue += eachJetton;
		}
		return overallValue;
	}

	/// <summary>
	/// Rozlozi castku na seznam hodnot zetonu od nejvetsich
	/// </summary>
	/// <param name="value"></param>
	public static List<int> GenerateJettonsAccordingToValue(int value)
	{
		List<int> jettons = new List<int>();
		//1.) 1000
		int count1000 = value / 1000;
		for (int i = 0; i < count1000; ++i)
		{
			jettons.Add(1000);
        }
		//2.) 500
        value -= count1000 * 1000;
        int count500 = value / 500;
        for (int i = 0; i < count500; ++i)
        {
            jettons.Add(500);
        }
		//3.) 100
        value -= count500 * 500;
        int count100 = value / 100;
        for (int i = 0; i < count100; ++i)
        {
            jettons.Add(100);
        }
        //4.) 50
        value -= count100 * 100;
        int count50 = value / 50;
        for (int i = 0; i < count50; ++i)
        {
            jettons.Add(50);
        }
        //5.) 25
        value -= count50 * 50;
        int count25 = value / 25;
        for (int i = 0; i < count25; ++i)
        {
            jettons.Add(25);
        }
        //6.) 10
        value -= count25 * 25;
        int count10 = value / 10;
        for (int i = 0; i < count10; ++i)
        {
            jettons.Add(10);
        }
        //7.) 5
        value -= count10 * 10;
        int count5 = value / 5;
        for (int i = 0; i < count5; ++i)
        {
            jettons.Add(5);
        }
        //8.) 1
        value -= count5 * 5;
        // Whatever remains is below 5 and is made up entirely of 1-chips. A zero or negative input
        // yields an empty list.
        int count1 = value;
        for (int i = 0; i < count1; ++i)
        {
            jettons.Add(1);
        }
		return jettons;
	}

    #region Methods
    /// <summary>
    /// Metoda ktera vrati nejblizsi instanci CatchAnchor z kontejneru m_JettonAnchors.
    /// </summary>
    /// <param name="jettonPosition">Pozice zetonu na planu</param>
    /// <returns>Nejblizsi instance CatchAnchor, pokud zadna neni, tak null</returns>
    private CatchAnchor getMeNearestAnchorForJettonPosition( Vector2 jettonPosition )
	{
		//1.) Hledam kotvu s nejmensi vzdalenosti od zetonu
		float leastDistance = float.MaxValue;
		CatchAnchor bestCandidate = null;
		foreach ( GameObject eachAnchorCandidate in m_JettonAnchors )
		{
			if (Vector2.Distance( eachAnchorCandidate.transform.position, jettonPosition) < leastDistance )
			{
				leastDistance = Vector2.Distance( eachAnchorCandidate.transform.position, jettonPosition );
				bestCandidate = eachAnchorCandidate.GetComponent<CatchAnchor>();
			}
		}
		return bestCandidate;
	}

	public void fillJettonsBarWith(List<int> newJettons, Jetton parentJetton = null)
	{//1.) Nejprve prerozdelim kotvy spodniho baru podle hodnot zetonu
		prepareJettonsBarForNewJettons(newJettons, parentJetton);
		//2.) Seznam pouzitych kotev spodniho baru
		List<int> jettonValues = new List<int>(m_Jettons2BottomAnchors.Values);
		//2.I.) Prepnu kotvy spodniho baru
		for (int i = 0; i < 8; ++i)
		{
			//1.) Nepouzite kotvy vypnu
			if (m_JettonBottomAnchors[i].isOn && !jettonValues.Contains(i) )
			{
				m_JettonBottomAnchors[i].switchOff();
			}
			//2.) Pouzite kotvy zapnu
			if (!m_JettonBottomAnchors[i].isOn && jettonValues.Contains(i) )
			{
				m_JettonBottomAnchors[i].switchOn();
			}
		}
		//3.) Zetony ve spodnim baru presunu na jejich nove kotvy
		Jetton[] allJettons = FindObjectsOfType<Jetton>();
		for (int i = 0; i < allJettons.Length; ++i )
		{
			// Only chips resting in the bar are moved, and only if they are more than 0.3 units
			// from their newly assigned anchor. The parent chip is skipped because it is being
			// replaced.
			if (allJettons[i] != parentJetton && allJettons[i].jettonIsDown && Vector2.Distance(allJettons[i].transform.position, m_JettonBottomAnchors[m_Jettons2BottomAnchors[allJettons[i].value]].transform.position ) > 0.3f)
			{
				StartCoroutine(allJettons[i].moveJettonToPositionCoroutine(getMeBottomPanelPositionForJettonValue(allJettons[i].value), 0.5f, false ) );
			}
		}
		//4.) Vytvorim nove zetony
		for ( int i = 0; i < newJettons.Count; ++i )
		{
			Jetton newJetton = null;
			if ( newJettons[ i ] == 1 )
			{
				newJetton = Instantiate( m_Jetton1 );
            }
			else if (newJettons[i] == 5)
			{
				newJetton = Instantiate(m_Jetton5);
            }
			else if ( newJettons[ i ] == 10 )
			{
				newJetton = Instantiate( m_Jetton10 );
            }
			else if (newJettons[i] == 25)
			{
				newJetton = Instantiate(m_Jetton25);
            }
			else if ( newJettons[ i ] == 50 )
			{
				newJetton = Instantiate( m_Jetton50 );
            }
			else if (newJettons[i] == 100)
			{
				newJetton = Instantiate(m_Jetton100);
            }
			else if ( newJettons[ i ] == 500 )
			{
				newJetton = Instantiate( m_Jetton500 );
			}
			else if (newJettons[i] == 1000)
			{
				newJetton = Instantiate(m_Jetton1000);
			}
            newJetton.transform.SetParent(transform);
            if (parentJetton != null)
            {
				int siblingIndex = parentJetton.transform.GetSiblingIndex();
                newJetton.transform.SetSiblingIndex(siblingIndex);
                // New chips appear spread within plus or minus half of m_Dispersion around the
                // parent chip.
                Vector2 randomPosition = new Vector2(parentJetton.transform.position.x - (m_Dispersion / 2) + UnityEngine.Random.Range(0f, m_Dispersion), parentJetton.transform.position.y - (m_Dispersion / 2) + UnityEngine.Random.Range(0f, m_Dispersion));
				newJetton.showOnWCPosition(randomPosition, 0.1f, jettonIsShownOnStartingPosition);
            }
            else
            {
                // With no parent chip, new chips appear at the world origin before flying to the
                // bar.
                newJetton.showOnWCPosition(new Vector2(0, 0), 0.5f, jettonIsShownOnStartingPosition);
            }
		}
	}

	/// <summary>
	/// Metoda je volana, kdyz se zeton zobrazi na startovni pozici, a presune ho na jeho pozici ve spodnim baru
	/// </summary>
	/// <param name="whichJetton">instance zobrazeneho zetonu</param>
	public void jettonIsShownOnStartingPosition( Jetton whichJetton )
	{
		//1.) Finalni pozice na spodnim panelu a start coroutine presunu zetonu
		Vector2 finalPosition = getMeBottomPanelPositionForJettonValue(whichJetton.value);
		StartCoroutine( whichJetton.moveJettonToPositionCoroutine( finalPosition, 0.7f, true ) );
	}

	/// <summary>
	/// Priradi hodnotam zetonu kotvy ve spodnim baru, vycentrovane podle poctu ruznych hodnot
	/// </summary>
	/// <param name="newJettons">seznam hodnot novych zetonu</param>
	private void prepareJettonsBarForNewJettons(List<int> newJettons, Jetton parentJetton)
	{//1.) Vymazu predchozi prirazeni
		m_Jettons2BottomAnchors.Clear();
		//2.) Ruzne hodnoty novych zetonu
		List<int> jettonValuesList = new List<int>();
		foreach (int jettonValue in newJettons)
		{
			if (!jettonValuesList.Contains(jettonValue))
			{
				jettonValuesList.Add(jettonValue);
			}
		}
		//3.) Pridam hodnoty vsech existujicich zetonu krome rodicovskeho
		Jetton[] allJettons = FindObjectsOfType<Jetton>();
		for (int i = 0; i < allJettons.Length; ++i )
		{
			if ( !jettonValuesList.Contains( allJettons[ i ].value ) && allJettons[ i ] != parentJetton )
			{
				jettonValuesList.Add( allJettons[ i ].value );
			}
		}
		// Sorting ascending puts the lowest chip value on the leftmost assigned anchor.
		jettonValuesList.Sort();
		//4.) Serazene hodnoty priradim kotvam uprostred spodniho baru
		int slotsForJettons = 8-jettonValuesList.Count;
		int index = 0;
		int prependNulls = slotsForJettons/2;
		int offset = slotsForJettons - prependNulls;
		for (int i = 0; i < 8; ++i )
		{
			if (i < slotsForJettons/2)
			{
				continue;
			}
			else if (i >= 8-offset)
			{
				break;
			}
			// Each chip value appears once in jettonValuesList, so Add never sees a duplicate key.
			// More than 8 distinct values would not fit in the bar.
			m_Jettons2BottomAnchors.Add(jettonValuesList[index], i);
			index++;
		}
	}

	/// <summary>
	/// Vraci pozici zetonu dane hodnoty ve spodnim baru s nahodnym rozptylem
	/// </summary>
	/// <param name="value">Hodnota zetonu</param>
	/// <returns>Pozice ve spodnim baru</returns>
	public Vector2 getMeBottomPanelPositionForJettonValue(int value)
	{
		// This throws if the value has no anchor assigned, so the bar must be prepared for this
		// value before the call.
		Vector2 position = m_JettonBottomAnchors[m_Jettons2BottomAnchors[value]].transform.position;
		Vector2 randomPosition = new Vector2( position.x - ( m_Dispersion / 2 ) + UnityEngine.Random.Range( 0f, m_Dispersion ), position.y - ( m_Dispersion / 2 ) + UnityEngine.Random.Range( 0f, m_Dispersion ) );
		return randomPosition;
	}

	/// <summary>
	/// Vytvori zetony podle seznamu hodnot
	/// </summary>
	/// <param name="jettonsToGenerate">Seznam hodnot zetonu</param>
	/// <param name="parentJetton">Zeton, z jehoz pozice nove zetony vyjizdeji</param>
	/// <returns>Seznam vytvorenych zetonu</returns>
	private List<Jetton> generateJettonsAccordingToInput(List<int> jettonsToGenerate, Jetton parentJetton)
	{
		List<Jetton> generatedJettons = new List<Jetton>();
		for (int i = 0; i < jettonsToGenerate.Count; ++i)
		{
			Jetton jetton = null;
			if ( jettonsToGenerate[ i ] == 1 )
			{
				jetton = Instantiate( m_Jetton1 );
            }
			else if (jettonsToGenerate[i] == 5)
			{
				jetton = Instantiate(m_Jetton5);
            }
			else if (jettonsToGenerate[i] == 10)
			{
				jetton = Instantiate(m_Jetton10);
            }
			else if ( jettonsToGenerate[ i ] == 25 )
			{
				jetton = Instantiate( m_Jetton25 );
            }
			else if (jettonsToGenerate[i] == 50)
			{
				jetton = Instantiate(m_Jetton50);
            }
			else if ( jettonsToGenerate[ i ] == 100 )
			{
				jetton = Instantiate( m_Jetton100 );
            }
			else if (jettonsToGenerate[i] == 500)
			{
				jetton = Instantiate(m_Jetton500);
			}
			else if ( jettonsToGenerate[ i ] == 1000 )
			{
				jetton = Instantiate( m_Jetton1000 );
			}
			generatedJettons.Add( jetton );
			jetton.transform.SetParent(transform);
			if (parentJetton != null)
            {
				int siblingIndex = parentJetton.transform.GetSiblingIndex();
				jetton.transform.SetSiblingIndex(siblingIndex);
				jetton.showOnWCPosition(parentJetton.transform.position, 0.1f, jettonIsShownOnStartingPosition);
			}
            else
            {
				jetton.showOnWCPosition(new Vector2(0, 0), 0.5f, jettonIsShownOnStartingPosition);
			}
		}
		return generatedJettons;
	}

	/// <summary>
	/// Vraci zvyraznovac umisteni pro hodnotu daneho zetonu
	/// </summary>
	/// <param name="jetton"></param>
	/// <returns></returns>
	private GameObject positionAnchorVisualiser( Jetton jetton )
	{
		//1.) Rozhodnuti podle hodnoty zetonu
		if ( jetton.value == 1 )
		{
			return m_PositionJetton1;
		}
		else if ( jetton.value == 5 )
		{
			return m_PositionJetton5;
		}
		else if ( jetton.value == 10 )
		{
			return m_PositionJetton10;
		}
		else if ( jetton.value == 25 )
		{
			return m_PositionJetton25;
		}
		else if ( jetton.value == 50 )
		{
			return m_PositionJetton50;
		}
		else if ( jetton.value == 100 )
		{
			return m_PositionJetton100;
		}
		else if ( jetton.value == 500 )
		{
			return m_PositionJetton500;
		}
		else if ( jetton.value == 1000 )
		{
			return m_PositionJetton1000;
		}
		return null;
	}

	/// <summary>
	/// Skryje vsechny zvyraznovace umisteni
	/// </summary>
	private void hideAllPlacementVisualisers()
	{
		foreach ( GameObject visualiser in m_JettonPlacementVisualisers )
		{
			visualiser.SetActive( false );
		}
	}

	/// <summary>
	/// Vylosuje dalsi kartu z balicku a posle ji na herni plan
	/// </summary>
	public void getMeNextCard()
	{
		//1.) Pokud je balicek prazdny, ukoncim akci
		if ( m_ReadyCards.Count == 0 )
		{
			Debug.LogError( "GameController::getMeNextCard() -> No cards in package!" );
			return;
		}
		//2.) Zvuk prichozi karty podle kola
		if ( m_RoundsCounter == 1 || m_RoundsCounter == 2 )
		{
			playAudio( ESoundType.INCOMING_CARD_1to2 );
		}
		else if ( m_RoundsCounter == 3 || m_RoundsCounter == 4 )
		{
			playAudio( ESoundType.INCOMING_CARD_3to4 );
		}
		else if ( m_RoundsCounter == 5 || m_RoundsCounter == 6 )
		{
			playAudio( ESoundType.INCOMING_CARD_5to6 );
		}
		else if ( m_RoundsCounter == 7 )
		{
			playAudio( ESoundType.INCOMING_CARD_7 );
		}
		//3.) Vezmu vrchni kartu z balicku
		m_CardOnTop = m_ReadyCards[ 0 ];
		m_ReadyCards.RemoveAt( 0 );
		// If the card is not on the board, this falls back to the world origin, which changes
		// which quadrant is chosen.
		Vector2 targetCardPosition = getMeCardPosition(m_CardOnTop);
		//4.) Podle kvadrantu, ve kterem lezi karta na planu, se urci cilova pozice prichozi karty
		Vector2 finalTargetCardSlotPosition = Vector2.zero;
		//5.) Stred karetniho panelu
		Vector2 finalTargetCardPosition = new Vector2(m_CardsPanelTopLeftAnchor.transform.position.x + (m_CardsPanelTopRightAnchor.transform.position.x - m_CardsPanelTopLeftAnchor.transform.position.x) / 2, m_CardsPanelBottomLeftAnchor.transform.position.y + (m_CardsPanelTopLeftAnchor.transform.position.y - m_CardsPanelBottomLeftAnchor.transform.position.y) / 2);
		//6.) Cilovy slot dam do kvadrantu naproti karte
		if (targetCardPosition.x <= finalTargetCardPosition.x && targetCardPosition.y >= finalTargetCardPosition.y)
		{//1.) Horni levo
			finalTargetCardSlotPosition = new Vector2(finalTargetCardPosition.x + (m_CardsPanelTopRightAnchor.transform.position.x - finalTargetCardPosition.x) / 2, finalTargetCardPosition.y + (m_CardsPanelTopRightAnchor.transform.position.y - finalTargetCardPosition.y) / 2);
		}
		else if (targetCardPosition.x <= finalTargetCardPosition.x && targetCardPosition.y < finalTargetCardPosition.y)
		{//2.) Dolni levo
			finalTargetCardSlotPosition = new Vector2(finalTargetCardPosition.x + (m_CardsPanelTopRightAnchor.transform.position.x - finalTargetCardPosition.x) / 2, m_CardsPanelBottomRightAnchor.transform.position.y + (finalTargetCardPosition.y - m_CardsPanelBottomRightAnchor.transform.position.y) / 2);
		}
		else if (targetCardPosition.x > finalTargetCardPosition.x && targetCardPosition.y >= finalTargetCardPosition.y)
		{//3.) Horni pravo
			finalTargetCardSlotPosition = new Vector2(m_CardsPanelTopLeftAnchor.transform.position.x + (finalTargetCardPosition.x - m_CardsPanelTopLeftAnchor.transform.position.x) / 2, finalTargetCardPosition.y + (m_CardsPanelTopRightAnchor.transform.position.y - finalTargetCardPosition.y) / 2);
		}
		else
		{//4.) Dolni pravo
			finalTargetCardSlotPosition = new Vector2(m_CardsPanelTopLeftAnchor.transform.position.x + (finalTargetCardPosition.x - m_CardsPanelTopLeftAnchor.transform.position.x) / 2, m_CardsPanelBottomRightAnchor.transform.position.y + (finalTargetCardPosition.y - m_CardsPanelBottomRightAnchor.transform.position.y) / 2);
		}
		if (m_CardsType == ECardsType._3D)
        {
			m_TargetSlot.transform.position = new Vector3(finalTargetCardSlotPosition.x, finalTargetCardSlotPosition.y, m_TargetSlot.transform.position.z);
			m_Dealer.moveCardFromStartingPositionToTargetPosition(m_CardOnTop.cardColor, m_CardOnTop.cardValue);
        }
        else
        {
			//3.) Nastavim nahodny rub z m_CardsBacks
			m_IncomingCard.setBackSprite(m_CardsBacks[UnityEngine.Random.Range(0, m_CardsBacks.Count)]);
			StartCoroutine(moveIncomingCardToCardPanel(finalTargetCardSlotPosition));
		}
	}

	/// <summary>
	/// Postupne presouvani prichozi karty z balicku do cile na card_panelu
	/// </summary>
	/// <param name="targetPosition"></param>
	/// <returns></returns>
	private IEnumerator moveIncomingCardToCardPanel( Vector2 targetPosition )
	{
		//1.) Prichozi kartu dam navrch
		m_IncomingCard.transform.SetSiblingIndex( transform.childCount - 1 );
		m_IncomingCard.transform.localScale = new Vector3(m_IncomingCardScale, m_IncomingCardScale, 1f);
		float elapsedTime = 0; //Casova jednotka	
		while ( elapsedTime < m_IncomingCardDuration )
		{
			m_IncomingCard.transform.position = Vector2.Lerp( m_IncomingCardStartingPosition, targetPosition, ( elapsedTime / m_IncomingCardDuration ) );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		//2.) Otocim kartu, po otoceni se zavola cardFlipped
		StartCoroutine(m_IncomingCard.showCardBelow(0.5f, m_FlippingDuration, m_CardOnTop, cardFlipped));
	}

	/// <summary>
	/// Metoda, ktera se zavola pri otoceni karty v hernim plane, vyhodnoti se jackpot a karta se presune do pozice vedle herniho planu (cilova pozice je ulozena v m_JackpotCardsPosition[ m_RoundsCounter - 1 ]).
	/// </summary>
	public void cardFlipped()
	{
		calculateJackpot();
		if (m_CardsType == ECardsType._3D)
        {
			// The counter has not been incremented yet, so rounds 1-7 use discard slots 0-6. At
			// least 7 slots are needed.
			StartCoroutine(m_Dealer.moveCardToDiscardPosition(m_JackpotCardsPosition[m_RoundsCounter - 1], 10f));
        }
        else
        {
			Vector2 finalPosition = m_JackpotCardsPosition[m_RoundsCounter - 1].transform.position;
			StartCoroutine(moveIncomingCardToFinalPosition(finalPosition));
		}
	}

	/// <summary>
	/// Provede postupny presun ze soucasne pozice na pozici, ktera je zadana z parametru metody. Na cilove pozici dostane karta finalni meritko
	/// </summary>
	/// <param name="finalPosition">Jaka je cilova pozice, na kterou se ma dat</param>
	/// <returns></returns>
	private IEnumerator moveIncomingCardToFinalPosition(Vector2 finalPosition)
	{
		//1.) Nechám chvili zobrazenou vyhru
		yield return new WaitForSeconds( 4f );
		m_IncomingCard.hideWinPanel();
		Vector2 initialPosition = m_IncomingCard.transform.position;
		Vector3 initialScale = m_IncomingCard.transform.localScale;
		float elapsedTime = 0; //Casova jednotka	
		while ( elapsedTime < m_ToFinalPositionDuration )
		{
			m_IncomingCard.transform.position = Vector2.Lerp( initialPosition, finalPosition, ( elapsedTime / m_ToFinalPositionDuration ) );
			m_IncomingCard.transform.localScale = Vector3.Lerp( initialScale, new Vector3( 1f, 1f, 1f ), ( elapsedTime / m_ToFinalPositionDuration ) );
			elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // closeRound must run only after the move, because in Envelope mode it places the copy at
        // finalPosition and resets the incoming card.
        closeRound(finalPosition);
    }

	/// <summary>
	/// Vrati pozici dane karty na hernim planu
	/// </summary>
	/// <param name="cardInner">Barva a hodnota hledane karty</param>
	/// <returns>Pozice karty na hernim plane, pokud neni nalezena, tak Vector2.zero</returns>
	private Vector2 getMeCardPosition(CardInner cardInner)
	{
		//1.) Hledam kartu se stejnou barvou a hodnotou
		foreach ( CardOnBoard cardOnBoard in m_CardsOnBoard )
		{
			if (cardOnBoard.cardColor == cardInner.cardColor && cardOnBoard.cardValue == cardInner.cardValue)
			{
				return cardOnBoard.transform.position;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Pripravi zamichany balicek 32 karet
	/// </summary>
	private void prepareCards()
	{
		//1.) Naplnim seznam karet jednim ze zpusobu
		List<CardInner> allCards = new List<CardInner>();
		// Unity's integer Random.Range excludes the max, so this yields only 1 or 2 and the
		// per-suit branch below is never taken.
		int cardsFilingForm = UnityEngine.Random.Range( 1, 3 );
		if ( cardsFilingForm == 1 )
		{
			addWhole( allCards );
		}
		else if ( cardsFilingForm == 2 )
		{
			addRoundRobin( allCards );
		}
		else
		{
			List<int> alreadySortedSuits = new List<int>(new int[] { 1, 2, 3, 4 });
			while ( alreadySortedSuits.Count > 0 )
			{
				// Range(0, Count - 1) excludes the last index, and Remove deletes by value rather
				// than position.
				int randomSuitCol = UnityEngine.Random.Range( 0, alreadySortedSuits.Count - 1 );
				int suitColIndex = alreadySortedSuits[ randomSuitCol ];
				alreadySortedSuits.Remove( randomSuitCol );
				if ( suitColIndex == 1 )
				{
					addAcorns(allCards);
				}
				else if ( suitColIndex == 2 )
				{
					addGreen(allCards);
				}
				else if ( suitColIndex == 3 )
				{
					addHearts(allCards);
				}
				else
				{
					addRiffleBalls(allCards);
				}
			}
		}
		//2.) Nahodne prelozim karty do balicku
		m_ReadyCards.Clear();
		// Draws without replacement until 32 cards are taken, so allCards must hold at least 32
		// entries or the loop indexes an empty list.
		while ( m_ReadyCards.Count < 32 )
		{
			// Integer Random.Range excludes the upper bound, so cardId is always a valid index
			// into the shrinking list.
			int cardId = UnityEngine.Random.Range( 0, allCards.Count );
			m_ReadyCards.Add( allCards[ cardId ] );
			allCards.Remove( allCards[ cardId ] );
		}
	}

	/// <summary>
	/// Do seznamu vlozi karty dane barvy
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addRiffleBalls( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._ACE ) );
	}

	/// <summary>
	/// Do seznamu vlozi karty dane barvy
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addGreen( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._ACE ) );
	}

	/// <summary>
	/// Do seznamu vlozi karty dane barvy
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addAcorns( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._ACE ) );
	}

	/// <summary>
	/// Do seznamu vlozi karty dane barvy
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addHearts( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._ACE ) );
	}

	/// <summary>
	/// Do seznamu vlozi karty po hodnotach, vzdy ve vsech barvach
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addRoundRobin( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._ACE ) );
	}

	/// <summary>
	/// Do seznamu vlozi karty po barvach
	/// </summary>
	/// <param name="target">Seznam instanci CardInner</param>
	private void addWhole( List<CardInner> target )
	{
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.DIAMONDS, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.SPADES, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.HEARTS, ECardValue._ACE ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._7 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._8 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._9 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._10 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._11 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._12 ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._KING ) );
		target.Add( new CardInner( ECardColor.CLUBS, ECardValue._ACE ) );
	}

    #endregion
}
