using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class GameController3D : MonoBehaviour
{
	#region immidiate

	// immidiate ================================================

	[Tooltip( "Referencni canvas, ktery se ma zobrazit pri startu aplikace" )]
	public GameObject m_StartingCanvas;

	public ECardStyle m_CardStyle;

	#endregion

	#region references to scene objects


	// references to scene objects ==============================

	[Tooltip( "Jednotlive karty na stole" )]
	public List<CardOnBoard> m_CardsOnBoard = new List<CardOnBoard>();


	public GameObject m_PokerTable;
	public GameObject m_OldStyleTable;
	public List<GameObject> m_PokerCards = new List<GameObject>();
	public List<GameObject> m_OldStyleCards = new List<GameObject>();
	public List<Renderer> m_TargetPositionsCards = new List<Renderer>();
	public Rake m_Rake;
	public Voice m_Voice;


	/// <summary>
	/// Tloustka zetonu
	/// </summary>
	[Tooltip( "Tloustka zetonu" )]
	public static float sm_JettonThickness = 0.08f;


	/// <summary>
	/// Reference na finalni cilove sloty
	/// </summary>
	[Tooltip( "Reference na finalni cilove sloty" )]
	public List<CardSlot> m_FinalSlotsBelow = new List<CardSlot>();


	/// <summary>
	/// Referencni z-souradnice pro zetony ve spodni liste
	/// </summary>
	[Tooltip( "Referencni z-souradnice pro zetony ve spodni liste" )]
	public GameObject m_BottomBarJettonsZRef;


	[Header( "UI properties" )]
	public Button m_CloseRoundBtn;
	public Image m_CloseRoundFill;
	public Button m_GetChipsBtn;
	public Image m_GetCoinsFill;
	public Text m_LevelTitleLbl;
	public Text m_LevelValueLbl;
	public Image m_LevelFill;
	public Text m_WinTitleLbl;
	public Text m_WinValueLbl;
	public Text m_BalanceTitleLbl;
	public Text m_BalanceValueLbl;
	public Text m_WalletTitleLbl;
	public Text m_WalletValueLbl;
	public Button m_FlipVisualBtn;

	/// <summary>
	/// Panel s chybovymi hlaskami nakupu
	/// </summary>
	[Tooltip( "Panel s chybovymi hlaskami nakupu" )]
	public RectTransform m_IAPErrorPanel;
	public Text m_IAPErrorLbl;


	/// <summary>
	/// UI background pomahajici pri vyberu pri poslednim kole rozdavani karet
	/// </summary>
	[Tooltip( "UI background pomahajici pri vyberu pri poslednim kole rozdavani karet" )]
	public CanvasGroup m_FinalCardSelectionBackground;

	/// <summary>
	/// Reference na panel pro nakup zetonu
	/// </summary>
	[Tooltip( "Reference na panel pro nakup zetonu" )]
	public RectTransform m_GetChipsPanel;

	/// <summary>
	/// Reference na cilovy slot, kam se presunuje vylosovana karta
	/// </summary>
	[Tooltip( "Reference na cilovy slot, kam se presunuje vylosovana karta" )]
	public CardSlot m_TargetSlot;

	/// <summary>
	/// Slot s tou natocenou kartou, ktera byla vyherni
	/// </summary>
	[Tooltip( "Slot s tou natocenou kartou, ktera byla vyherni" )]
	public CardSlot m_CorrectCardSlot;


	/// <summary>
	/// Visual indications on all stateable positions
	/// 
	/// Tyhle ukazatele se zobrazuji jen ty, nejblizsi zeton
	/// </summary>

	[Tooltip( "Kontejner se vsemi kotvami, kam je jen mozne drzeny zeton umistit" )]
	public List<GameObject> m_JettonAnchors = new List<GameObject>();

	[Tooltip( "Kontejner se vsemi kotvami pro zetony ve spodnim baru" )]
	public List<GameObject> m_JettonBottomAnchors = new List<GameObject>();


	[Tooltip( "Rozptyl v pozici, na kterou umistuju ve WC" )]
	public float m_Dispersion = 0.2f;


	/// <summary>
	/// Reference na dealera, ktery zacne michat karty
	/// </summary>
	[Tooltip( "Reference na dealera, ktery zacne michat karty" )]
	public Dealer m_Dealer;

	/// <summary>
	/// Reference na cerne popredi pri michani
	/// </summary>
	[Tooltip( "Reference na cerne popredi pri michani" )]
	public Image m_ShufflingForeground;


	/// <summary>
	/// Reference na odkladani vytazenych karet
	/// </summary>
	[Header( "Reference na odkladani vytazenych karet" )]
	public List<CardSlot> m_JackpotCardsPosition = new List<CardSlot>();


	/// <summary>
	/// Win-panel pod 3D kartou, kde se zobrazuje bonus s vyhrou
	/// </summary>
	[Tooltip( "Win-panel pod 3D kartou, kde se zobrazuje bonus s vyhrou" )]
	public SpriteRenderer m_WinBackground;

	/// <summary>
	/// Win-panel-text oramovani nad kartou, na kterem se zobrazi ziskany bonus
	/// </summary>
	[Tooltip( "Win-panel-text oramovani nad kartou, na kterem se zobrazi ziskany bonus" )]
	public SpriteRenderer m_WinTextBackground;

	/// <summary>
	/// Text na win-panelu s hodnotou bonusu
	/// </summary>
	[Tooltip( "Text na win-panelu s hodnotou bonusu" )]
	public TextMesh m_WinValueText;

	public Sprite m_GoldWinBackground;
	public Sprite m_GreenWinBackground;
	public Sprite m_BlueWinBackground;
	public Sprite m_GoldTextBackground;
	public Sprite m_GreenTextBackground;
	public Sprite m_BlueTextBackground;

	/// <summary>
	/// Zvyraznujici efekt pri zobrazeni vyherni karty
	/// </summary>
	[Tooltip( "Zvyraznujici efekt pri zobrazeni vyherni karty" )]
	public GameObject m_WinCardEffect;

	/// <summary>
	/// Reference na UI panel s vizualnimi styly, ovladanim hudby atd
	/// </summary>
	[Tooltip( "Reference na UI panel s vizualnimi styly, ovladanim hudby atd" )]
	public VisualLayerMenu m_UILayer;

	[Header( "Audio" )]
	/// <summary>
	/// Audio-source pro UI eventy
	/// </summary>
	[Tooltip( "Audio-source pro UI eventy" )]
	public AudioSource m_UIAudio;
	public AudioSource m_TimeCountingAudio;
	public AudioSource m_IncomingCardsAudio;
	public AudioSource m_BackgroundAudio;

	public AudioClip m_GetCoinsClip;
	public AudioClip m_CloseRoundClip;
	public AudioClip m_JettonsBuyingClip;

	public AudioClip m_IncomingCard1to2Clip;
	public AudioClip m_IncomingCard3to4Clip;
	public AudioClip m_IncomingCard5to6Clip;
	public AudioClip m_IncomingCard7Clip;

	public AudioClip m_LoseClip;
	public AudioClip m_Win1of1Clip;
	public AudioClip m_Win1of2Clip;
	public AudioClip m_Win1of4Clip;

	public AudioClip m_AmbientSoundA;
	public AudioClip m_AmbientSoundB;
	public AudioClip m_AmbientSoundC;

	[Header( "Reference na kotvy ohranicujici cards-panel" )]
	public Transform m_CardsPanelTopLeftAnchor;
	public Transform m_CardsPanelTopRightAnchor;
	public Transform m_CardsPanelBottomLeftAnchor;
	public Transform m_CardsPanelBottomRightAnchor;

	[Header( "Prefaby pro zvyrazneni pod jednotlivymi zetony" )]
	public GameObject m_CardHighlight1x;
	public GameObject m_CardHighlight2xHorizontal;
	public GameObject m_CardHighlight2xVertical;
	public GameObject m_CardHighlight4x;

	[Header( "Prefaby jednotlivych zetonu" )]

	[Tooltip( "Reference na 1-zeton" )]
	public Jetton3D m_Jetton1;

	[Tooltip( "Reference na 5ti zeton" )]
	public Jetton3D m_Jetton5;

	[Tooltip( "Reference na 10ti zeton" )]
	public Jetton3D m_Jetton10;

	[Tooltip( "Reference na 20ti zeton" )]
	public Jetton3D m_Jetton25;

	[Tooltip( "Reference na 50ti zeton" )]
	public Jetton3D m_Jetton50;

	[Tooltip( "Reference na 100 zeton" )]
	public Jetton3D m_Jetton100;

	[Tooltip( "Reference na 500ti zeton" )]
	public Jetton3D m_Jetton500;

	[Tooltip( "Reference na 1000 zeton" )]
	public Jetton3D m_Jetton1000;

	[Header( "Pozicni napovedy pro nejblizsi mozne umisteni" )]
	public GameObject m_PositionJetton1;
	public GameObject m_PositionJetton5;
	public GameObject m_PositionJetton10;
	public GameObject m_PositionJetton25;
	public GameObject m_PositionJetton50;
	public GameObject m_PositionJetton100;
	public GameObject m_PositionJetton500;
	public GameObject m_PositionJetton1000;

	[Header( "Parametry prichozi karty" )]
	[Tooltip( "Reference na prichozi kartu" )]
	public IncomingCard m_IncomingCard;

	/// <summary>
	/// Objekty, ktere je potreba skryt, kdyz hraju s pokerovym vizualem
	/// </summary>
	[Header( "Objekty, ktere je potreba skryt, kdyz hraju s pokerovym vizualem" )]
	public List<GameObject> m_OldStyleObjects = new List<GameObject>();

	#endregion

	#region private atributes



	/// <summary>
	/// Jak dlouho ma prichozi karta letet
	/// </summary>
	[Tooltip( "Jak dlouho ma prichozi karta letet" )]
	public float m_IncomingCardDuration = 1f;

	/// <summary>
	/// Jak dlouho ma trvat efekt otoceni karty
	/// </summary>
	[Tooltip( "Jak dlouho ma trvat efekt otoceni karty" )]
	public float m_FlippingDuration = 0.5f;

	/// <summary>
	/// Jak dlouho ma trvat presun na cilovou pozici vedle herniho planu
	/// </summary>
	[Tooltip( "Jak dlouho ma trvat presun na cilovou pozici vedle herniho planu" )]
	public float m_ToFinalPositionDuration = 0.5f;

	private CatchAnchor m_NearestAnchor;

	private List<Jetton3D> m_JettonsInGame = new List<Jetton3D>();
	private Dictionary<int, int> m_Jettons2BottomAnchors = new Dictionary<int, int>();
	private Dictionary<int, List<Jetton3D>> m_JettonsValue2ContainerStack = new Dictionary<int, List<Jetton3D>>();

	private List<CardInner> m_ReadyCards = new List<CardInner>();
	private List<Card> m_CardsAround = new List<Card>();
	private List<GameObject> m_HighlightsOnScene = new List<GameObject>();

	[Header( "Parametry hry" )]
	[Tooltip( "Trvani jednoho kola v sekundach" )]
	public int m_RoundLimit = 20;

	/// <summary>
	/// Jaky je inicialni scale prichozi karty z balicku
	/// </summary>
	[Tooltip( "Jaky je inicialni scale prichozi karty z balicku" )]
	public float m_IncomingCardScale = 1.5f;

	private Vector3 m_IncomingCardStartingPosition;
	private DateTime m_NextSecondTime = DateTime.MaxValue;
	private CardInner m_CardOnTop;
	private float m_BalanceValue = 0;
	private float m_WalletValue = 0;
	private float m_WinValue = 0;
	private int m_RoundsCounter = 1;
	private bool m_RoundClosedByPlayer = false;
	private bool m_CastingLotsInProgress = false;
	private float m_TotalBalanceDecrement = 0;
	private List<float> m_PlayerProgress = new List<float>();
	private Purchaser m_Purchaser;
	private bool m_JettonsClearingFinished = false;
	private bool m_CardsHidden = false;
	private bool m_GameProgressPaused = false; //pokud je true, tak se zastavi casovac a vypina se efekt pri klepnuti na kartu
	private GameProgress m_GameProgress;
	private string m_ProgressPath = "/_releaseBuild.dt";

	private Card3D m_FinalCardA;
	private Card3D m_FinalCardB;
	private Card3D m_FinalCardC;

	private CardInner m_WinCard;
	private CardInner m_FinalCardInnerA;
	private CardInner m_FinalCardInnerB;
	private CardInner m_FinalCardInnerC;

	private bool m_NoRakesTime = true;

	public bool noRakesTime
	{
		get
		{
			return m_NoRakesTime;
		}
		set
		{
			m_NoRakesTime = value;
		}
	}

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


	public float walletValue
	{
		get
		{
			return m_WalletValue;
		}
		set
		{
			m_WalletValue = value;
			setWalletValue();
		}
	}


	public AudioSource backgroundAudio
	{
		get
		{
			return m_BackgroundAudio;
		}
	}

	public GameProgress gameProgress
	{
		get
		{
			return m_GameProgress;
		}
	}

	public GameObject getChipsPanel
	{
		get
		{
			return m_GetChipsPanel.gameObject;
		}
	}

	public Purchaser purchaser
	{
		get
		{
			return m_Purchaser;
		}
	}

	public Dictionary<int, List<Jetton3D>> jettonsValue2ContainerStack
	{
		get
		{
			return m_JettonsValue2ContainerStack;
		}
	}

	#endregion // private attributes
	#region mono methods

	// mono methods
	void Start( )
	{
		//este nacist progress hry z disku
		loadGameProgress();

		//zavreni chybove panelu o spatne koupi
		m_IAPErrorPanel.gameObject.SetActive( false );

		m_Purchaser = GetComponent<Purchaser>();

		//povolim kliknuti na dalsi tlacitka - pred timto se to zakazuje v minihrach
		m_CloseRoundBtn.interactable = true;
		m_GetChipsBtn.interactable = true;

		//ulozim si vychozi pozici prichozi karty
		m_IncomingCardStartingPosition = m_IncomingCard.transform.position;

		//vytvorim container pro vsechny mozne zetony
		m_JettonsValue2ContainerStack[1] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[5] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[10] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[25] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[50] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[100] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[500] = new List<Jetton3D>();
		m_JettonsValue2ContainerStack[1000] = new List<Jetton3D>();

		m_NoRakesTime = true;

		m_LevelFill.fillAmount = 0;
	}



	void FixedUpdate()
	{

		#region background audio


		if ( m_BackgroundAudio.isPlaying && !m_GameProgress.audioIsOn )
		{
			stopBackgroundAudio();
		}

		if ( !m_BackgroundAudio.isPlaying && m_GameProgress.audioIsOn )
		{
			playBackgroundAudio();
		}

		#endregion
	}


	void OnApplicationPause( bool pauseStatus )
	{
		if ( pauseStatus )
		{
			List<int> bellowJetttonValue = new List<int>();
			Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
			for ( int i = 0; i < allJettons.Length; i++ )
			{
				if ( allJettons[i].jettonIsDown )
				{
					bellowJetttonValue.Add( allJettons[i].value );
				}
			}

			if ( bellowJetttonValue.Count > 0 )
			{
				m_GameProgress.lastBellowJettons = bellowJetttonValue;
				saveGameProgress();
			}


		}
		else
		{
			//zjistim jake zetony mam ve spodnim panelu a porovnam je s jejich umistenim pred pauzou
		
			Jetton3D[] allJettonsCurrent = FindObjectsOfType<Jetton3D>();
			List<int> currentJettonsInBar = new List<int>();
			for ( int i = 0; i < allJettonsCurrent.Length; i++ )
			{
				if ( allJettonsCurrent[i].jettonIsDown )
				{
					currentJettonsInBar.Add( allJettonsCurrent[i].value );

				}
			}


			loadGameProgress();
			List<int> lastBellowJettons = m_GameProgress.lastBellowJettons;
			if ( lastBellowJettons.Count != currentJettonsInBar.Count )
			{
				Debug.Log( "Nesedi pocet zetonu ve spodni liste po obnove aplikace -> controlValuesCount = " + lastBellowJettons.Count + " currentValuesCount = " + currentJettonsInBar.Count );
			}

		}
	}

	void loadGameProgress( )
	{
		Debug.Log( Application.persistentDataPath + m_ProgressPath );

		if ( File.Exists( Application.persistentDataPath + m_ProgressPath ) )
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open( Application.persistentDataPath + m_ProgressPath, FileMode.Open );
			m_GameProgress = (GameProgress)bf.Deserialize( file );
			file.Close();
		}
		else
		{
			m_GameProgress = new GameProgress();
		}
	}

	void saveGameProgress( )
	{
		//jak se ulozi soucasny progress
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create( Application.persistentDataPath + m_ProgressPath );
		bf.Serialize( file, m_GameProgress );
		file.Close();
	}


	#endregion

	#region public methods

	public void changeCardStyle( ECardStyle style )
	{
		m_CardStyle = style;
		if ( m_CardStyle == ECardStyle.OLD_STYLE )
		{
			m_PokerTable.gameObject.SetActive( false );
			m_OldStyleTable.gameObject.SetActive( true );

			foreach ( GameObject pokerCard in m_PokerCards )
			{
				pokerCard.gameObject.SetActive( false );
			}

			foreach ( GameObject oldStyleCard in m_OldStyleCards )
			{
				oldStyleCard.gameObject.SetActive( true );
			}

			foreach ( Renderer animRenderer in m_TargetPositionsCards )
			{
				animRenderer.material.color = new Color( animRenderer.material.color.r, animRenderer.material.color.g, animRenderer.material.color.b, 0.4f );
				animRenderer.gameObject.SetActive( false );
			}

			foreach ( GameObject oldStyleObject in m_OldStyleObjects )
			{
				oldStyleObject.gameObject.SetActive( true );
			}

			Card3D[] card3ds = FindObjectsOfType<Card3D>();
			if ( card3ds != null && card3ds.Length > 0 )
			{
				foreach ( Card3D card3d in card3ds )
				{
					card3d.cardTexture = card3d.oldStyleTexture;
					card3d.updateMainTexture();
				}
			}
		}
		else
		{
			m_PokerTable.gameObject.SetActive( true );
			m_OldStyleTable.gameObject.SetActive( false );

			foreach ( GameObject pokerCard in m_PokerCards )
			{
				pokerCard.gameObject.SetActive( true );
			}

			foreach ( GameObject oldStyleCard in m_OldStyleCards )
			{
				oldStyleCard.gameObject.SetActive( false );
			}

			foreach ( Renderer animRenderer in m_TargetPositionsCards )
			{
				animRenderer.material.color = new Color( animRenderer.material.color.r, animRenderer.material.color.g, animRenderer.material.color.b, 0.4f );
				animRenderer.gameObject.SetActive( false );
			}

			foreach ( GameObject oldStyleObject in m_OldStyleObjects )
			{
				oldStyleObject.gameObject.SetActive( false );
			}

			Card3D[] allCard3ds = FindObjectsOfType<Card3D>();
			if ( allCard3ds != null && allCard3ds.Length > 0 )
			{
				foreach ( Card3D card3d in allCard3ds )
				{
					card3d.cardTexture = card3d.pokerStyleTexture;
					card3d.updateMainTexture();
				}
			}
		}
	}


	public void startGame( bool gameContinues = false ) //pri false se kompletne zasune vsechno, co je na stole
	{
		Debug.Log( "GameController3D.startGame() -> m_RoundsCounter = 1 " );

		m_NoRakesTime = true;
		m_RoundsCounter = 1;
		m_JettonsClearingFinished = false;
		m_CardsHidden = false;
		m_LevelFill.fillAmount = 0;
		castingLotsInProgress = false;

		if ( gameContinues )
		{
			m_LevelValueLbl.text = ( m_PlayerProgress.Count + 1 ).ToString();
			m_WinValueLbl.text = "0 $";
			m_WinValue = 0;
            m_BalanceValueLbl.text = "0 $";
            m_BalanceValue = 0;
        }
		else
		{
			m_LevelValueLbl.text = "1";
			m_WinValueLbl.text = "0 $";
			m_BalanceValueLbl.text = "0 $";
			m_BalanceValue = 0;
			m_WinValue = 0;
		}
		prepareCards();
		startRound();
	}

	public void playAudio( ESoundType type )
	{
		if ( type == ESoundType.CLOSE_ROUND )
		{
			m_UIAudio.clip = m_CloseRoundClip;
			m_UIAudio.Play();
		}
		else if ( type == ESoundType.GET_COINS )
		{
			m_UIAudio.clip = m_GetCoinsClip;
			m_UIAudio.Play();
		}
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
		else if ( type == ESoundType.LOSE )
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

	#endregion // public methods
	#region private methods

	// private methods
	private IEnumerator showShufflingProgress( float duration )
	{
		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			elapsedTime += Time.deltaTime;

			m_LevelFill.fillAmount=(elapsedTime / duration);
			yield return new WaitForEndOfFrame();
		}
		m_LevelFill.fillAmount=1;
	}

	private IEnumerator showShufflingForeground( float duration )
	{
		m_ShufflingForeground.transform.SetAsLastSibling();
		m_ShufflingForeground.gameObject.SetActive( true );

		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0.0f );
		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, ( elapsedTime / duration ) * 0.7f );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, ( elapsedTime / duration ) * 0.7f );

	}

	public IEnumerator hideShufflingForeground( float duration )
	{
		//schovam cerny podklad a zacnu nabizet dalsi kartu
		m_ShufflingForeground.transform.SetAsLastSibling();
		m_ShufflingForeground.gameObject.SetActive( true );
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 1 );
		float elapsedTime = 0;

		while ( elapsedTime < duration )
		{
			m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0.7f * ( 1f - ( elapsedTime / duration ) ) );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		m_ShufflingForeground.color = new Color( m_ShufflingForeground.color.r, m_ShufflingForeground.color.g, m_ShufflingForeground.color.b, 0.0f );
		m_ShufflingForeground.gameObject.SetActive( false );

		m_TotalBalanceDecrement = 0;
		foreach ( Jetton3D jetton3D in m_JettonsInGame )
		{
			m_TotalBalanceDecrement += jetton3D.value;
		}
		Invoke( "getMeNextCard", 1f );
	}

	private void startRound()
	{
		m_GetChipsBtn.interactable = true;
		m_CloseRoundBtn.interactable = true;
		m_TimeCountingAudio.Stop();

		StartCoroutine( timeCounting() );

		Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < allJettons.Length; i++ )
		{
			allJettons[i].interactable = true;
		}
	}

	/// <summary>
	/// Vraci na sobe otocenou kartu na tom miste, kde ji najde
	/// </summary>
	/// <param name="innerCard"></param>
	private Vector2 getMeCardPosition2D( CardInner innerCard )
	{
		//najdu kartu, ktera je na desce na spravnem miste
		foreach ( GameObject card in m_OldStyleCards )
		{
			CardOnBoard cob = card.GetComponent<CardOnBoard>();
			if ( cob.cardColor == innerCard.cardColor && cob.cardValue == innerCard.cardValue )
			{
				return new Vector2( card.transform.position.x, card.transform.position.z );
			}
		}
		return Vector2.zero;
	}


	/// <summary>
	/// Vypocte vyhru
	/// </summary>
	private float calculateJackpot()
	{
		float jackpotHigh = 0;
		int minimalCardsBelow = 10;
		int rightBetsCounter = 0;
		List<Jetton3D> rightBetJettons = new List<Jetton3D>();

		//podkladove karty se otevrou a projede se, jake zetony je kryjou, a pric ziska hrac
		foreach ( Jetton3D jetton in m_JettonsInGame )
		{
			float multiplier = 2;
			if ( m_RoundsCounter == 1 || m_RoundsCounter == 2 )
			{
				multiplier = 2f;
			}
			else if ( m_RoundsCounter == 3 || m_RoundsCounter == 4 )
			{
				multiplier = 3f;
			}
			else if ( m_RoundsCounter == 5 || m_RoundsCounter == 6 )
			{
				multiplier = 4f;
			}
			else
			{
				multiplier = 10f;
			}

			List<GameObject> cardsBelow = jetton.catchAnchor.cardsBelow;

			bool cardRight = false;
			foreach ( GameObject cardOnBoardObj in cardsBelow )
			{
				CardOnBoard com = cardOnBoardObj.GetComponent<CardOnBoard>();
				if ( com.cardColor == m_CardOnTop.cardColor && com.cardValue == m_CardOnTop.cardValue )
				{
					rightBetJettons.Add( jetton );
					cardRight = true;
					com.showEffect( 4f );
					rightBetsCounter += cardsBelow.Count;
					if ( cardsBelow.Count < minimalCardsBelow )
					{
						minimalCardsBelow = cardsBelow.Count;
					}
				}
			}
			if ( cardRight )
			{
				if ( cardsBelow.Count == 2 )
				{
					m_Voice.playVoice( EVoiceType.HALF_PRICE, 0.5f );
				}
				else if ( cardsBelow.Count == 4 )
				{
					m_Voice.playVoice( EVoiceType.QUATER_PRICE, 0.5f );
				}
				else if ( cardsBelow.Count == 1 )
				{
					m_Voice.playVoice( EVoiceType.ONE_PRICE, 0.5f );
				}


				float valueRate = ( (float)jetton.value / (float)cardsBelow.Count );
				jackpotHigh += multiplier * valueRate;
				Debug.Log( "jackpot counted high = " + jackpotHigh + " jetton.value/cardsBelow.Count = " + valueRate + " multiplier = " + multiplier );

				if ( jackpotHigh > 25 )
				{
					m_Voice.playVoice( EVoiceType.BIG_HIT, 0.9f );
				}
				else if ( jackpotHigh > 3 )
				{
					m_Voice.playVoice( EVoiceType.WELL_DONE_TYPE, 0.9f );
				}
				else
				{
					int randomizer = UnityEngine.Random.Range( 0, 100 );
					if ( randomizer % 2 == 0 )
					{
						m_Voice.playVoice( EVoiceType.WELL_DONE_TYPE, 0.9f );
					}
					else
					{
						m_Voice.playVoice( EVoiceType.LUCKY_COMBINATION, 0.9f );
					}
				}
			}
		}
		if ( rightBetsCounter == 0 )
		{
			playAudio( ESoundType.LOSE );
		}
		else if ( rightBetsCounter == 1 )
		{
			playAudio( ESoundType.WIN_1of1 );
		}
		else if ( rightBetsCounter == 2 )
		{
			playAudio( ESoundType.WIN_1of2 );
		}
		else
		{
			playAudio( ESoundType.WIN_1of4 );
		}


		if ( rightBetsCounter > 0 )
		{
			m_WalletValue += jackpotHigh;
			m_WinCardEffect.gameObject.SetActive( true ); //aktivuju zvyrazneni vyhry

			//generuju zetony podle jackpotu
			List<int> generatedJetton = GameController.GenerateJettonsAccordingToValue( (int)jackpotHigh );

			fillJettonsBarWith( generatedJetton, getMeCardPosition2D( m_CardOnTop ), rightBetJettons );

			//pokud muzu do sebe zpet navratit neco, co jsem uz oscratchnul, tak tak urcite udelam, dokud nedojdou vsechny karty
			float currentWalletValue = 0;
			//prvne si to zjistim aktualni soucasnou hodnotu
			Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
			for ( int i = 0; i < allJettons.Length; i++ )
			{
				if ( allJettons[i].jettonIsDown )
				{
					currentWalletValue += allJettons[i].value;
				}
			}

			//doplnim to o zetony vpravo, ktere jsem vratil pred nejakym casem
			if ( m_WalletValue - currentWalletValue >= 1 )
			{
				int remains = (int)( m_WalletValue - currentWalletValue );
				List<int> refillJetton = GameController.GenerateJettonsAccordingToValue( remains );
				fillJettonsBarWith( refillJetton, getMeCardPosition2D( m_CardOnTop ), rightBetJettons );
			}

			showJackpotHigh( jackpotHigh, minimalCardsBelow );
		}

		m_BalanceValue += jackpotHigh;
		setBalanceValue( );
		setJackpotValue( jackpotHigh );
		setWalletValue();

		return jackpotHigh;
	}


	/// <summary>
	/// Zobrazi v popredi vyhru, kterou hrac ziska za kartu
	/// </summary>
	/// <param name="jackpotHigh"></param>
	/// <param name="minimalCardsBelow"></param>
	private void showJackpotHigh( float jackpotHigh, int minimalCardsBelow )
	{
		//prirazeni textury na win panel
		if ( minimalCardsBelow == 1 )
		{
			m_WinBackground.sprite = m_GoldWinBackground;
			m_WinTextBackground.sprite = m_GoldTextBackground;
			m_WinValueText.color = new Color( 238f / 255f, 190f / 255f, 6f / 255f, 0 );
		}
		else if ( minimalCardsBelow == 2 )
		{
			m_WinBackground.sprite = m_GreenWinBackground;
			m_WinTextBackground.sprite = m_GreenTextBackground;
			m_WinValueText.color = new Color( 0f / 255f, 156f / 255f, 50f / 255f, 0 );
		}
		else
		{
			m_WinBackground.sprite = m_BlueWinBackground;
			m_WinTextBackground.sprite = m_BlueTextBackground;
			m_WinValueText.color = new Color( 255f / 255f, 253f / 255f, 250f / 255f, 0 );
		}
		m_WinBackground.gameObject.SetActive( true );
		m_WinBackground.color = new Color( 1, 1, 1, 1 );
		m_WinBackground.transform.localScale = new Vector3( 0.35f, 0.35f, 1f );

		m_WinTextBackground.gameObject.SetActive( true );
		m_WinTextBackground.color = new Color( 1, 1, 1, 0 );

		m_WinValueText.gameObject.SetActive( true );
		m_WinValueText.text = "0 $";

		//animace pozadi na 1 sec se zvetsi z meritka 0.35f na 1f a pak zbydou jen nadpisy
		StartCoroutine( showJackpotHighRoutine( 0.5f, 0.5f ) );

		//po te sekunde je rozostreny text, na ktery se musi vyportretit cifra
		StartCoroutine( countingBonus( 1, 1, jackpotHigh ) );

		//po 2 sekundach animace se to vrati na pozici
		StartCoroutine( hideJackpotHighRoutine( 3.5f, 0.5f ) );

	}

	private IEnumerator showJackpotHighRoutine( float backgroundDuration, float foregroundDuration )
	{
		float elapsedTime = 0;

		while ( elapsedTime < backgroundDuration )
		{
			elapsedTime += Time.deltaTime;
			float rate = 0.35f + ( elapsedTime / backgroundDuration ) * ( 1f - 0.35f );

			m_WinBackground.transform.localScale = new Vector3( rate, rate, 1 );
			yield return new WaitForEndOfFrame();
		}

		elapsedTime = 0;
		while ( elapsedTime < foregroundDuration )
		{
			float rate = elapsedTime / foregroundDuration;
			elapsedTime += Time.deltaTime;
			m_WinTextBackground.color = new Color( 1, 1, 1, rate );
			m_WinValueText.color = new Color( m_WinValueText.color.r, m_WinValueText.color.g, m_WinValueText.color.b, rate );

			yield return new WaitForEndOfFrame();
		}
	}

	//zobrazi vyhru, kterou se hrac dozvedel
	private IEnumerator countingBonus( float delay, float duration, float jackpotHigh )
	{
		yield return new WaitForSeconds( delay );

		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;

			if ( jackpotHigh == 0 )
			{
				m_WinValueText.text = "0 $";
			}
			else
			{
				m_WinValueText.text = ( rate * jackpotHigh ).ToString( "n2" ) + " $";

			}

			yield return new WaitForEndOfFrame();
		}

		//ocekuje se format hodnoty "24.50"
		//pokud se jadna o plnou cifru, tak bude format jen XX, jinak XX.XX
		//nasledneo pouze 3 nejaky soucet je 74.15666, tak stejne bude prezentovan v XX.XX formatu
		string jH = jackpotHigh.ToString();
		int dotIndex = jH.IndexOf( '.' );

		if ( dotIndex < 0 ) //nemame na cum holt
		{
			m_WinValueText.text = ( (int)jackpotHigh ).ToString() + " $";
		}
		else //takze to je XX.XXsomething
		{
			int diff = jH.Length - dotIndex - 1;

			if ( diff == 1 )
			{
				m_WinValueText.text = jackpotHigh.ToString( "n1" ) + " $";
			}
			else
			{
				m_WinValueText.text = jackpotHigh.ToString( "n2" ) + " $";
			}
		}
	}

	private IEnumerator hideJackpotHighRoutine( float delay, float duration )
	{
		yield return new WaitForSeconds( delay );

		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			elapsedTime += Time.deltaTime;
			float rate = 1f - ( elapsedTime / duration );
			m_WinBackground.color = new Color( 1, 1, 1, rate );
			m_WinTextBackground.color = new Color( 1, 1, 1, rate );
			m_WinValueText.color = new Color( m_WinValueText.color.r, m_WinValueText.color.g, m_WinValueText.color.b, rate );

			yield return new WaitForEndOfFrame();
		}

		m_WinBackground.gameObject.SetActive( false );
		m_WinTextBackground.gameObject.SetActive( false );
		m_WinValueText.gameObject.SetActive( false );
		m_WinCardEffect.gameObject.SetActive( false );
	}

	public void closeRound( Vector3 finalPosition )
	{
		//spravi hraci plochu, pozice pro dalsi kolo, provede update hodnot a zahaji odjezd karty do finalPosition
		if ( m_RoundsCounter >= 1 )
		{
			m_RoundsCounter++;
		}

		if ( m_RoundsCounter < 8 && m_RoundsCounter > 0 ) //kdyz si to to osetru, nebudou se mi ulozit m_ReadyCards pri odchodu do pozadi - a zbydou na startu 3 karty
		{
			getMeNextCard();
		}
		else //vytvori se dalsi hra a zaroven pri vyhre jde vypocet vyhry
		{
			m_NoRakesTime = false; //potrebuju, aby se zetony, co se vraci dolu zobrazily v baru
			m_Rake.clearJettons( m_JettonsInGame, new JettonsClearingFinished( jettonsClearingFinished ) );
			freeCatchAnchors();
			m_LevelFill.fillAmount = 1;
			m_RoundsCounter = 0;
			m_PlayerProgress.Add( m_WinValue );

			if ( m_PlayerProgress.Count >= 2 && m_PlayerProgress[m_PlayerProgress.Count - 1] == 0 && m_PlayerProgress[m_PlayerProgress.Count - 2] == 0 && UnityEngine.Random.Range( 0f, 1f ) < 0.6f )
			{
				m_Voice.playVoice( EVoiceType.LOST_AGAIN, 1 );
			}
			else if ( m_PlayerProgress[m_PlayerProgress.Count - 1] == 0 )
			{
				m_Voice.playVoice( EVoiceType.LOST, 0.5f );
			}

			destroyCardsHighlights();
			m_TotalBalanceDecrement = 0; //padaji mimo hru

			m_Dealer.moveCardsOutOfScene();

			m_CardsHidden = true;
			continueGame();
		}


	}

	/// <summary>
	/// Uvolni vsechny potencialni anchors, ktere maji seznam zetonu do stavu prazdnoy
	/// Mel bych je samozrejme uvolnit i v anchorech bellow, ale v tom pripade by asi stejne stacilo je schovat
	/// </summary>
	private void freeCatchAnchors()
	{
		foreach ( GameObject objAnchor in m_JettonAnchors )
		{
			CatchAnchor catchAnchor = objAnchor.GetComponent<CatchAnchor>();
			catchAnchor.jettonsOnAnchor.Clear(); //tohle by nemelo byt skoro potreba, ale asi udela dost
		}
	}

	//zde se rozhodne, zda se pokracuje v roundStarting nebo ne
	//v dany okamzik by se to melo dit tehdy, pokud jsou uklizeny zetony i licence
	public void continueGame()
	{
		if ( m_JettonsClearingFinished && m_CardsHidden )
		{
			//definitivni dohrani kola a konec od nuly
			m_JettonsClearingFinished = false;
			m_CardsHidden = false;

			//predpokladam, ze do ruky hrace, ktery je uvolnil z desky pod rukou do balicku
			Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
			List<Jetton3D> jettonsBellow = new List<Jetton3D>();

			if ( allJettons != null )
			{
				for ( int i = 0; i < allJettons.Length; i++ )
				{
					if ( allJettons[i].jettonIsDown )
					{
						jettonsBellow.Add( allJettons[i] );
					}
				}
			}
			if ( jettonsBellow.Count == 0 )
			{
				//poslu tam je defaultni hodnotu 5 + 5 + 10 (20$)
				getChipsBtnPressed( true );
			}
			startGame( true );
		}
	}

	#endregion // private methods
	#region coroutines

	// coroutines
	private IEnumerator timeCounting()
	{
		//naprostejsi forma vykresleni fillu uprostred - na wallpaper to pudech jako alternativni
		float elapsedTime = 0;

		while ( elapsedTime < m_RoundLimit && !m_RoundClosedByPlayer ) //dokud hrac neprepne listu, casovac dal pokracuje
		{
			if ( m_GameProgressPaused ) //kdyz ma hracka pauzu, nemel by jit cas, protoze ta hrabka by se zaseknula a nic by nebylo mozne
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
				float secondsRate = 1.0f - ( (int)( rate * 10f ) / 10f );

				m_CloseRoundFill.fillAmount=secondsRate;
				m_GetCoinsFill.fillAmount=secondsRate;
				yield return new WaitForEndOfFrame();
			}
		}
		m_CloseRoundFill.fillAmount=0;
		m_GetCoinsFill.fillAmount=0;

		m_CloseRoundBtn.interactable = false;
		m_GetChipsBtn.interactable = false;

		m_RoundClosedByPlayer = false;
		castingLotsInProgress = true;
		m_TimeCountingAudio.Stop();

		//kdyz dojdou, co se definitivne navrati
		Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
		float betHigh = 0;
		for ( int i = 0; i < allJettons.Length; i++ )
		{
			if ( !allJettons[i].jettonIsDown )
			{
				betHigh += allJettons[i].value;
			}

			allJettons[i].moveJettonBack();
			allJettons[i].interactable = false;
		}

		if ( betHigh > 0 )
		{
			//vydelime na 3 urovne a prehrajeme tu jednu
			if ( betHigh < 20 )
			{
				m_Voice.playVoice( EVoiceType.LOW_BET, 0.7f );
			}
			else if ( betHigh < 100 )
			{
				m_Voice.playVoice( EVoiceType.MIDDLE_BET, 0.7f );
			}
			else
			{
				m_Voice.playVoice( EVoiceType.HIGH_BET, 0.7f );
			}
		}


		//zobrazim panel reprezentujici vadnou kartu
		StartCoroutine( showShufflingForeground( 0.5f ) );

		//kousek pod panelem se roztahne progress-bar symbolizujici michani
		StartCoroutine( showShufflingProgress( 50 ) );

		//dealer zacne liskat karty
		m_Dealer.prepareCards();

	}
	#endregion

	void setWalletValue( )
	{
		m_WalletValueLbl.text = m_WalletValue + "$";
	}

	public void setBalanceValue()
	{
		if ( m_BalanceValue < 0 )
		{
			m_BalanceValueLbl.color = new Color( 215f / 255f, 38f / 255f, 42f / 255f );
			m_BalanceValueLbl.text = m_BalanceValue + "$";
		}
		else
		{
			m_BalanceValueLbl.color = new Color( 17f / 255f, 85f / 255f, 34f / 255f );
			m_BalanceValueLbl.text = "+" + m_BalanceValue + "$";
		}
	}

	public void setJackpotValue( float jackpotHigh )
	{
		m_WinValue += jackpotHigh;
		if ( jackpotHigh < 0 )
		{
			m_WinValueLbl.color = new Color( 215f / 255f, 38f / 255f, 42f / 255f );
			m_WinValueLbl.text = "-" + m_WinValue + "$";
		}
		else
		{
			m_WinValueLbl.color = new Color( 17f / 255f, 85f / 255f, 34f / 255f );
			m_WinValueLbl.text = "+" + m_WinValue + "$";
		}
	}

	/// <summary>
	/// Pokud je poloha hracky nastavena na vertikalni, tak se podnikne tahle akce
	/// Doda se pod vrshek lehce zakrzivene pozadi, aby hracka opet fungovala v poloze viewportu do zhorizontalni
	/// </summary>
	public void switchLayoutType( )
	{
		gameProgressPaused = true;
		m_UILayer.show( true );
	}



	#region purchaser error call hooks

	/// <summary>
	/// Hit, kterej se zavola, kdyz to nedopadne jak ma
	/// </summary>
	public void showIAPErrorPanel( string msg )
	{
		m_IAPErrorPanel.gameObject.SetActive( true );
		m_IAPErrorLbl.text = "ERROR: " + msg;
	}

	public void closeIAPErrorPanel()
	{
		m_IAPErrorPanel.gameObject.SetActive( false );
	}
	#endregion

	#region buttons hits


	/// <summary>
	/// Uzavre soucasne kolo - muze byt dohrano a nebo proste uzavreno
	/// </summary>
	public void closeRoundBtnPressed( )
	{
		Debug.Log( "CloseRoundBtnPressed()" );
		m_TimeCountingAudio.Stop();

		m_RoundClosedByPlayer=true;
		playAudio( ESoundType.CLOSE_ROUND );
	}

	public void getChipsBtnPressed( bool programmatically )
	{
		if ( !programmatically )
			Debug.Log( "GetChipsBtnPressed()" );
		playAudio( ESoundType.GET_COINS );
		m_GetChipsPanel.SetAsLastSibling();
		m_GameProgressPaused = true;
		m_GetChipsPanel.gameObject.SetActive( true );//ma vzdy zobrazit
	}

	public void resolveFirstJettons()
	{
		if ( !m_GameProgress.firstJettonsGet )
		{
			List<int> firstJettons = new List<int>();
			firstJettons.Add( 5 );
			firstJettons.Add( 5 );
			firstJettons.Add( 10 );
			fillJettonsBarWith( firstJettons );
			m_GameProgress.firstJettonsGet = true;
			saveGameProgress();
			walletValue += OverallJettonsValue( firstJettons );
		}
		else
		{
			//poslu tam zetony, ktere tam nechal pri posledni vecetere
			List<int> lastBellowJettons = m_GameProgress.lastBellowJettons;
			if ( lastBellowJettons.Count > 0 )
			{
				fillJettonsBarWith( lastBellowJettons );
				m_WalletValue = 0;
				foreach ( int bellowJetton in lastBellowJettons )
				{
					m_WalletValue += (float)bellowJetton;
				}
				setWalletValue();
				m_GameProgress.lastBellowJettons = lastBellowJettons;
				lastBellowJettons.Clear();
				saveGameProgress();
			}
			else
			{
                getChipsBtnPressed( true );
            }
		}
		
	}

	public void clearJettonsBtnPressed( )
	{
		m_Rake.clearJettons( m_JettonsInGame, new JettonsClearingFinished( jettonsClearingFinished ) );
	}

	/// <summary>
	/// Archivuje, co je na stole - tj. bude to v dalsim kole znovu odbavovano
	/// </summary>
	public void archiveJettons()
	{
		//predpokladam, ze do ruky hrace, ktery je uvolnil z desky pod rukou do balicku
		List<int> bellowJetttonValue = new List<int>();
		Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < allJettons.Length; i++ )
		{
			if ( allJettons[i].jettonIsDown )
			{
				bellowJetttonValue.Add( allJettons[i].value );
			}
		}
		m_GameProgress.lastBellowJettons = bellowJetttonValue;
		saveGameProgress();
	}

	public void jettonsClearingFinished( )
	{
		m_JettonsClearingFinished = true;
		continueGame();
	}
	#endregion

	#region drop
	/// <summary>
	/// Po dropnuti zetonu se prekontroluje, zda je mozne zetony slucovat, vysledkem je shluk podadnych zetonu na dohromady vetsi
	/// </summary>
	public void checkJettonsComposition()
	{
		Debug.Log( "GameController3D.checkJettonsComposition() -> Checkuju rozlozeni zetonu.." );

		//zbavim se hodnot min 10ti jetton1
		List<Jetton3D> k1 = new List<Jetton3D>();
		List<Jetton3D> k5 = new List<Jetton3D>();
		List<Jetton3D> k10 = new List<Jetton3D>();
		List<Jetton3D> k25 = new List<Jetton3D>();
		List<Jetton3D> k50 = new List<Jetton3D>();
		List<Jetton3D> k100 = new List<Jetton3D>();
		List<Jetton3D> k500 = new List<Jetton3D>();

		//zaclassifikuju je do jednotlivych kategorii podle ceny
		Jetton3D[] allJettons = FindObjectsOfType<Jetton3D>();
		foreach ( Jetton3D activeJetton in allJettons )
		{
			if ( activeJetton.jettonIsDown && !activeJetton.readyForScratch ) //bojim se, ze by pri kliknuti na jetton mohla vzniknout smycka, kterou je treba chranit pred opetovnym otestovanim jettonu, ktery to dal nastartovat
			{
				if ( activeJetton.value == 1 )
				{
					k1.Add( activeJetton );
				}
				else if ( activeJetton.value == 5 )
				{
					k5.Add( activeJetton );
				}
				else if ( activeJetton.value == 10 )
				{
					k10.Add( activeJetton );
				}
				else if ( activeJetton.value == 25 )
				{
					k25.Add( activeJetton );
				}
				else if ( activeJetton.value == 50 )
				{
					k50.Add( activeJetton );
				}
				else if ( activeJetton.value == 100 )
				{
					k100.Add( activeJetton );
				}
				else if ( activeJetton.value == 500 )
				{
					k500.Add( activeJetton );
				}
			}
		}

		//podle cenovych hranic vyscratchuju zetony a vytvorim je o hodnote vyssi (zvyssi jejich value)
		List<int> newJettons = new List<int>();
		if ( k1.Count > 10 )
		{
			newJettons.Add( 5 );
			newJettons.Add( 5 );
			scratchAndCreateJettons( getMeJettonsOnTop( k1, 10 ), newJettons );

		}
		else if ( k5.Count > 5 )
		{
			newJettons.Add( 10 );
			newJettons.Add( 10 );
			scratchAndCreateJettons( getMeJettonsOnTop( k5, 4 ), newJettons );
		}
		else if ( k10.Count > 6 )
		{
			newJettons.Add( 50 );
			scratchAndCreateJettons( getMeJettonsOnTop( k10, 5 ), newJettons );
		}
		else if ( k25.Count > 5 )
		{
			newJettons.Add( 50 );
			newJettons.Add( 50 );
			scratchAndCreateJettons( getMeJettonsOnTop( k25, 4 ), newJettons );
		}
		else if ( k50.Count > 5 )
		{
			newJettons.Add( 100 );
			newJettons.Add( 100 );
			scratchAndCreateJettons( getMeJettonsOnTop( k50, 4 ), newJettons );
		}
		else if ( k500.Count > 5 )
		{
			newJettons.Add( 1000 );
			newJettons.Add( 1000 );
			scratchAndCreateJettons( getMeJettonsOnTop( k500, 4 ), newJettons );
		}
	}

	private List<Jetton3D> getMeJettonsOnTop( List<Jetton3D> allValueJettons, int howMany )
	{
		List<Jetton3D> toScratchJetton3ds = new List<Jetton3D>();
		if ( allValueJettons.Count < howMany )
		{
			return toScratchJetton3ds;
		}

		for ( int i = howMany; i > 0; i-- )
		{
			float maxYPos = float.MinValue;
			Jetton3D foundTopJetton = null;
			foreach ( Jetton3D jetton in allValueJettons )
			{
				if ( jetton.transform.position.y > maxYPos )
				{
					maxYPos = jetton.transform.position.y;
					foundTopJetton = jetton;
				}
			}
			toScratchJetton3ds.Add( foundTopJetton );
			allValueJettons.Remove( foundTopJetton );
		}

		return toScratchJetton3ds;
	}

	/// <summary>
	/// Zkonsumuje zetony, takze je oscracthuje, ale zaroven vytvori nove jetony na stejnem miste, kde driv stozili zetony v hodnote vyssi o 10
	/// </summary>
	/// <param name="jettonsToScratch">Jetton to scratch.</param>
	private void scratchAndCreateJettons( List<Jetton3D> jettonsToScratch, List<int> newJettons )
	{
		if ( jettonsToScratch.Count == 0 )
		{
			return;
		}

		prepareJettonsBarForNewJettons( newJettons, jettonsToScratch );

		//archivuju si prepozice __staticne__, co zbyva ve spodnim baru
		Jetton3D[] allDownedJetton = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < allDownedJetton.Length; i++ )
		{
			if ( allDownedJetton[i].jettonIsDown && Vector2.Distance( (Vector2)allDownedJetton[i].transform.position, (Vector2)m_JettonBottomAnchors[m_Jettons2BottomAnchors[allDownedJetton[i].value]].transform.position ) > 0.3f )
			{
				StartCoroutine( allDownedJetton[i].moveJettonToPositionCoroutine( getMeBottomPanelPositionForJetton( allDownedJetton[i] ), 0.5f, false ) );
			}
		}

		//zvolim pocatecni pozici
		float yPos = jettonsToScratch[0].transform.position.y; //v WC souradnicix

		//vytvorim nove
		for ( int i = 0; i < newJettons.Count; i++ ) //omezim na novej zeton
		{
			Jetton3D generatedJetton = null;
			if ( newJettons[i] == 1 )
			{
				generatedJetton = Instantiate( m_Jetton1 );
			}
			else if ( newJettons[i] == 5 )
			{
				generatedJetton = Instantiate( m_Jetton5 );
			}
			else if ( newJettons[i] == 10 )
			{
				generatedJetton = Instantiate( m_Jetton10 );
			}
			else if ( newJettons[i] == 25 )
			{
				generatedJetton = Instantiate( m_Jetton25 );
			}
			else if ( newJettons[i] == 50 )
			{
				generatedJetton = Instantiate( m_Jetton50 );
			}
			else if ( newJettons[i] == 100 )
			{
				generatedJetton = Instantiate( m_Jetton100 );
			}
			else if ( newJettons[i] == 500 )
			{
				generatedJetton = Instantiate( m_Jetton500 );
			}
			else if ( newJettons[i] == 1000 )
			{
				generatedJetton = Instantiate( m_Jetton1000 );
			}

			generatedJetton.transform.SetParent( transform );

			if ( jettonsToScratch[0] != null )
			{
				Vector2 pos = getMeJettonPosition( new Vector2( jettonsToScratch[0].transform.position.x, jettonsToScratch[0].transform.position.z ), i + 1 );
				Vector3 targetPosition = new Vector3( pos.x, yPos, pos.y );
				yPos += GameController3D.sm_JettonThickness;
				generatedJetton.showOnWCPosition( targetPosition, 0.1f, new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}

		}

		foreach ( Jetton3D jetton in jettonsToScratch )
		{
			m_JettonsInGame.Remove( jetton );
			List<Jetton3D> rackedStack = m_JettonsValue2ContainerStack[jetton.value];
			rackedStack.Remove( jetton );
			StartCoroutine( jetton.scratchMeGeometrically( 0.5f ) );
		}
	}

	public void makeJettonDecomposition( Jetton3D jetton )
	{
		//veskere - rozbiju to na mensi

		if ( jetton.value == 1 )
		{
			return;
		}

		List<int> newJettons = null;
		if ( jetton.value == 5 )
		{
			newJettons = new List<int>( new int[] { 1, 1, 1, 1, 1 } );
		}
		else if ( jetton.value == 10 )
		{
			newJettons = new List<int>( new int[] { 5, 5 } );
		}
		else if ( jetton.value == 25 )
		{
			newJettons = new List<int>( new int[] { 10, 10, 5 } );
		}
		else if ( jetton.value == 50 )
		{
			newJettons = new List<int>( new int[] { 25, 25 } );
		}
		else if ( jetton.value == 100 )
		{
			newJettons = new List<int>( new int[] { 50, 50 } );
		}
		else if ( jetton.value == 500 )
		{
			newJettons = new List<int>( new int[] { 100, 100, 100, 100, 100 } );
		}
		else if ( jetton.value == 1000 )
		{
			newJettons = new List<int>( new int[] { 500, 500 } );
		}

		m_JettonsInGame.Remove( jetton );
		List<Jetton3D> rackedStack = m_JettonsValue2ContainerStack[jetton.value];
		rackedStack.Remove( jetton );
		fillJettonsBarWith( newJettons, jetton );
		StartCoroutine( jetton.scratchMeGeometrically( 0.5f ) );
	}


	/// <summary>
	/// Zviditelni mozne anchors, na ktere umisti hrac zeton
	/// </summary>
	/// <param name="jetton"></param>
	public void showMeJettonsAnchorInCardPanel( Jetton3D jetton )
	{
		hideAllPlacementVisualisers();

		//vypocitam si sil slotu
		float width = m_CardsPanelTopRightAnchor.transform.position.x - m_CardsPanelTopLeftAnchor.transform.position.x;
		float depth = m_CardsPanelTopLeftAnchor.transform.position.z - m_CardsPanelBottomLeftAnchor.transform.position.z;
		Rect activePanel = new Rect( new Vector2( m_CardsPanelBottomLeftAnchor.transform.position.x, m_CardsPanelBottomLeftAnchor.transform.position.z ), new Vector2( width, depth ) );

		if ( activePanel.Contains( new Vector2( jetton.transform.position.x, jetton.transform.position.z ) ) )
		{
			//najde se nejblizsi "spravna" anchor
			m_NearestAnchor = getMeNearestAnchorForJettonPosition( jetton.transform.position );

			//a na nej se umisti anchor-pozickovac
			GameObject anchorVisualiser = positionAnchorVisualiser( jetton );
			anchorVisualiser.gameObject.SetActive( true );
			anchorVisualiser.transform.position = new Vector3( m_NearestAnchor.transform.position.x, anchorVisualiser.transform.position.y, m_NearestAnchor.transform.position.z );
		}
		else
		{
			m_NearestAnchor = null;
		}
	}

	public void jettonDropped( Jetton3D jetton )
	{
		if ( m_NearestAnchor != null ) //mam vic anchors, na ktere mohu umistit zeton? - pokud ano, pak to u jetton ulozim pouze jako jistotu, ale skutecna p.
		{
			//jako prvni predpokladam, ze ho tam mohu umistit
			if ( !m_NearestAnchor.jettonsOnAnchor.Contains( jetton ) )
			{
				m_NearestAnchor.jettonsOnAnchor.Add( jetton );
			}

			//tohle jsem opravil, protoze to, ze je prazdna fronta, nemusi znamenat, ze je nad prazdnou kartou
			Vector3 positionInWC = new Vector3( m_NearestAnchor.transform.position.x, 0.05f + ( m_NearestAnchor.jettonsOnAnchor.Count - 1 ) * GameController3D.sm_JettonThickness, m_NearestAnchor.transform.position.z );

			StartCoroutine( jetton.moveJettonToPositionCoroutine( positionInWC, 0.3f, false ) );

			if ( !m_JettonsInGame.Contains( jetton ) )
			{
				m_JettonsInGame.Add( jetton );
			}

			jetton.catchAnchor = m_NearestAnchor;
			jetton.jettonIsDown = false;

			GameObject highlight = null;
			if ( jetton.catchAnchor.cardsBelowCount == 1 )
			{
				highlight = Instantiate( m_CardHighlight1x );
				jetton.jettonOnCards( 1 );
			}
			else if ( jetton.catchAnchor.cardsBelowCount == 2 && jetton.catchAnchor.horizontal2Cards )
			{
				highlight = Instantiate( m_CardHighlight2xHorizontal );
				jetton.jettonOnCards( 2 );
			}
			else if ( jetton.catchAnchor.cardsBelowCount == 2 && !jetton.catchAnchor.horizontal2Cards )
			{
				highlight = Instantiate( m_CardHighlight2xVertical );
				jetton.jettonOnCards( 2 );
			}
			else if ( jetton.catchAnchor.cardsBelowCount == 4 )
			{
				highlight = Instantiate( m_CardHighlight4x );
				jetton.jettonOnCards( 4 );
			}

			if ( highlight != null )
			{
				m_HighlightsOnScene.Add( highlight );
				highlight.transform.SetParent( transform );
				highlight.transform.position = new Vector3( jetton.catchAnchor.transform.position.x, 0.01f, jetton.catchAnchor.transform.position.z );
				jetton.cardsHightlight = highlight;
			}

			//theoreticaly dolozen zeton
			m_BalanceValue -= jetton.value;
			m_WalletValue -= jetton.value;
			setBalanceValue();
			setWalletValue();
		}
		else
		{
			//jestli to tam nedam, tak ho beztak vratim do WC
			Vector3 targetPosition = getMeBottomPanelPositionForJetton( jetton );

			StartCoroutine( jetton.moveJettonToPositionCoroutine( targetPosition, 0.3f, false ) );

			//1) jsou tam velka vstoupeni - jen by to chtelo dat do povedomi v anchor oblasti, ze tam ty zetony existuji
			//2) pokud dane anchor obsahuje  >=1 zeton, pak je funkcni, jinak ne (tzn. nesmi to byt volano pri kazdem zetonu)
			if ( m_JettonsInGame.Contains( jetton ) )
			{
				m_JettonsInGame.Remove( jetton );
			}

			if ( jetton.catchAnchor != null )
			{
				jetton.catchAnchor = null;
			}

			jetton.jettonIsDown = true;

			if ( jetton.cardsHightlight != null )
			{
				jetton.removeCardHighlight();
			}
		}

		hideAllPlacementVisualisers();
	}

	public void removeCardHighlight( GameObject highlight )
	{
		if ( m_HighlightsOnScene.Contains( highlight ) )
		{
			m_HighlightsOnScene.Remove( highlight );
			Destroy( highlight );
		}
	}

	public void destroyCardsHighlights()
	{
		for ( int i = m_HighlightsOnScene.Count - 1; i >= 0; i-- )
		{
			Destroy( m_HighlightsOnScene[i] );
		}
		m_HighlightsOnScene.Clear();
	}

	public void cashBack( float value )
	{
		m_BalanceValue += value;
		m_WalletValue += value;
		setBalanceValue();
		setWalletValue();
	}

	/// <summary>
	/// Vraci indexSibling prvniho zetonu v nalezenem containeru, ktery je nejvice vlevo
	/// </summary>
	/// <returns></returns>
	private int lowestJettonSiblingIndex()
	{
		int siblingIndex = 1000;
		foreach ( Transform child in transform )
		{
			if ( child.tag == "Jetton" )
			{
				if ( child.GetSiblingIndex() < siblingIndex )
				{
					siblingIndex = child.GetSiblingIndex();
				}
			}
		}
		return siblingIndex;
	}

	/// <summary>
	/// Vraci souhrnnou cenu setu zetonu
	/// </summary>
	static public int OverallJettonsValue( List<int> jettons )
	{
		int result = 0;
		foreach ( int value in jettons )
		{
			result += value;
		}
		return result;
	}


	static public List<int> GenerateJettonsAccordingToValue( int value )
	{
		List<int> generatedValue = new List<int>();

		//////// 4 nejcastejsi nabidky ////////////
		if ( value == 20 )
		{
			generatedValue.Add( 5 );
			generatedValue.Add( 5 );
			generatedValue.Add( 10 );
			return generatedValue;
		}
		else if ( value == 44 )
		{
			generatedValue.Add( 1 );
			generatedValue.Add( 1 );
			generatedValue.Add( 1 );
			generatedValue.Add( 1 );
			generatedValue.Add( 5 );
			generatedValue.Add( 10 );
			generatedValue.Add( 25 );
			return generatedValue;
		}
		else if ( value == 100 )
		{
			generatedValue.Add( 25 );
			generatedValue.Add( 25 );
			generatedValue.Add( 50 );
			return generatedValue;
		}
		else if ( value == 130 )
		{
			generatedValue.Add( 5 );
			generatedValue.Add( 25 );
			generatedValue.Add( 25 );
			generatedValue.Add( 25 );
			generatedValue.Add( 50 );
			return generatedValue;
		}
		else if ( value == 300 )
		{
			generatedValue.Add( 50 );
			generatedValue.Add( 50 );
			generatedValue.Add( 100 );
			generatedValue.Add( 100 );
			return generatedValue;
		}


		//V2.4 - prijdou do hry jetony o hodnote 500 a 1000
		int numberOfThousands = value / 1000; //kolik max tisicu muzu tam dat
		for ( int p = 0; p < numberOfThousands; p++ )
		{
			generatedValue.Add( 1000 );
		}
		value = value - ( numberOfThousands * 1000 );

		int numberOfFivesHundreads = value / 500;
		for ( int p = 0; p < numberOfFivesHundreads; p++ )
		{
			generatedValue.Add( 500 );
		}
		value = value - ( numberOfFivesHundreads * 500 );

		int numberOfHundreads = value / 100; //kolik max 100 zetonu jsem schopen tam dat
		for ( int p = 0; p < numberOfHundreads; p++ )
		{
			generatedValue.Add( 100 );
		}
		value = value - ( numberOfHundreads * 100 );

		int numberOfFifies = value / 50;
		for ( int l = 0; l < numberOfFifies; l++ )
		{
			generatedValue.Add( 50 );
		}
		value = value - ( numberOfFifies * 50 );

		int numberOfTwentyFives = value / 25;
		for ( int l = 0; l < numberOfTwentyFives; l++ )
		{
			generatedValue.Add( 25 );
		}
		value = value - ( numberOfTwentyFives * 25 );

		int numberOfTens = value / 10;
		for ( int l = 0; l < numberOfTens; l++ )
		{
			generatedValue.Add( 10 );
		}
		value = value - ( numberOfTens * 10 );

		int numberOfFives = value / 5;
		for ( int i = 0; i < numberOfFives; i++ )
		{
			generatedValue.Add( 5 );
		}
		value = value - ( numberOfFives * 5 );

		int numberOfOnes = value;
		for ( int i = 0; i < numberOfOnes; i++ )
		{
			generatedValue.Add( 1 );
		}

		return generatedValue;
	}

	#endregion


	#region jetton logic

	/// <summary>
	/// Provede antialiasing - najde nejblizsi cilovy zetonovy anchor k pozici jetton koule
	/// </summary>
	/// <returns>The me nearest anchor for jetton position.</returns>
	/// <param name="jettonPosition">Jetton position.</param>
	CatchAnchor getMeNearestAnchorForJettonPosition( Vector3 jettonPosition )
	{
		float minimalDistance = float.MaxValue;
		CatchAnchor nearestAnchor = null;

		Vector2 jettonPosition2D = new Vector2( jettonPosition.x, jettonPosition.z );

		foreach ( GameObject anchorObj in m_JettonAnchors )
		{
			Vector2 anchorPosition2D = new Vector2( anchorObj.transform.position.x, anchorObj.transform.position.z );
			if ( Vector2.Distance( jettonPosition2D, anchorPosition2D ) < minimalDistance )
			{
				minimalDistance = Vector2.Distance( anchorPosition2D, jettonPosition2D );
				nearestAnchor = anchorObj.GetComponent<CatchAnchor>();
			}
		}

		return nearestAnchor;
	}


	/// <summary>
	/// Vygeneruje zetony v baru na zaklade vstupnich parametru
	/// U zetonu pak zavola GenerateInBottom2 - ta jej pak presune na spravne misto
	/// Ten se vygeneruje na jeho zaznam v GenerationPosition.Pozn.: tohle by melo jit oddelat, protoze duplicitni, jde to proste kde je
	/// </summary>
	/// <param name="newJettons">New jettons.</param>
	public void fillJettonsBarWith( List<int> newJettons, Jetton3D parentJetton = null )
	{
		//zajistim, aby i kdyz prijdou spatne hodnoty, tak se to vymaze (bere to pak hodnotu vetsiho)
		List<Jetton3D> allUsableJetton = new List<Jetton3D>();
		allUsableJetton.Add( parentJetton );
		prepareJettonsBarForNewJettons( newJettons, allUsableJetton );

		//archivuju si prepozice __staticne__, co zbyva ve spodnim baru
		Jetton3D[] allDownedJetton = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < allDownedJetton.Length; i++ )
		{
			if ( allDownedJetton[i] != parentJetton && allDownedJetton[i].jettonIsDown && Vector2.Distance( (Vector2)allDownedJetton[i].transform.position, (Vector2)m_JettonBottomAnchors[m_Jettons2BottomAnchors[allDownedJetton[i].value]].transform.position ) > 0.3f )
			{
				StartCoroutine( allDownedJetton[i].moveJettonToPositionCoroutine( getMeBottomPanelPositionForJetton( allDownedJetton[i] ), 0.5f, false ) );
			}
		}

		float yPos = 0;
		if ( parentJetton != null )
		{
			yPos = parentJetton.transform.position.y;
		}

		//vytvorim nove
		for ( int i = 0; i < newJettons.Count; i++ ) //omezim na novej zeton
		{
			Jetton3D generatedJetton = null;
			if ( newJettons[i] == 1 )
			{
				generatedJetton = Instantiate( m_Jetton1 );
			}
			else if ( newJettons[i] == 5 )
			{
				generatedJetton = Instantiate( m_Jetton5 );
			}
			else if ( newJettons[i] == 10 )
			{
				generatedJetton = Instantiate( m_Jetton10 );
			}
			else if ( newJettons[i] == 25 )
			{
				generatedJetton = Instantiate( m_Jetton25 );
			}
			else if ( newJettons[i] == 50 )
			{
				generatedJetton = Instantiate( m_Jetton50 );
			}
			else if ( newJettons[i] == 100 )
			{
				generatedJetton = Instantiate( m_Jetton100 );
			}
			else if ( newJettons[i] == 500 )
			{
				generatedJetton = Instantiate( m_Jetton500 );
			}
			else if ( newJettons[i] == 1000 )
			{
				generatedJetton = Instantiate( m_Jetton1000 );
			}

			generatedJetton.transform.SetParent( transform );

			if ( parentJetton != null ) //jettony se puvodne generovaly v WC, ale jak se zmeni bottom bar, tak je nutne se prepozicovat na soucasnou pozici v bottom baru
			{
				Vector2 pos = getMeJettonPosition( new Vector2( parentJetton.transform.position.x, parentJetton.transform.position.z ), i + 1 );
				Vector3 targetPosition = new Vector3( pos.x, yPos, pos.y );
				yPos += GameController3D.sm_JettonThickness;
				generatedJetton.showOnWCPosition( targetPosition, 0.1f, new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
			else
			{
				Vector3 presentationPosition = getMeJettonPresentationPosition( i + 1, newJettons.Count );
				generatedJetton.transform.position = presentationPosition;

				generatedJetton.makePresentation( new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
		}
	}

	public void fillJettonsBarWith( List<int> newJettons, Vector2 generationPosition, List<Jetton3D> parentJettons )
	{
		//prevedeno na pole, po predelani postupu cascading scratch
		//musim zajistit, aby se jettony zpetne umistovaly na prislusne miste bottom baru
		prepareJettonsBarForNewJettons( newJettons, parentJettons );

		float yPos = 0;

		//archivuju si prepozice __staticne__, co zbyva ve spodnim baru
		Jetton3D[] allDownedJetton = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < allDownedJetton.Length; i++ )
		{
			bool ignore = parentJettons != null && parentJettons.Contains( allDownedJetton[i] );
			//posun jettonu by se mel uskutecnit jen na ty, ktere jsou soucasti progenitoru bellowni innerdefence, bohuzel takova struktura zatim chybi
			//ignoruju ty zetony, ktere jsou argumentem
			if ( !ignore && allDownedJetton[i].jettonIsDown && Vector2.Distance( (Vector2)allDownedJetton[i].transform.position, (Vector2)m_JettonBottomAnchors[m_Jettons2BottomAnchors[allDownedJetton[i].value]].transform.position ) > 0.3f )
			{
				StartCoroutine( allDownedJetton[i].moveJettonToPositionCoroutine( getMeBottomPanelPositionForJetton( allDownedJetton[i] ), 0.5f, false ) );
			}
		}


		//vytvorim nove
		if ( parentJettons != null )
		{
			yPos = 0.05f;
		}

		for ( int i = 0; i < newJettons.Count; i++ ) //omezim na novej zeton
		{
			Jetton3D generatedJetton = null;
			if ( newJettons[i] == 1 )
			{
				generatedJetton = Instantiate( m_Jetton1 );
			}
			else if ( newJettons[i] == 5 )
			{
				generatedJetton = Instantiate( m_Jetton5 );
			}
			else if ( newJettons[i] == 10 )
			{
				generatedJetton = Instantiate( m_Jetton10 );
			}
			else if ( newJettons[i] == 25 )
			{
				generatedJetton = Instantiate( m_Jetton25 );
			}
			else if ( newJettons[i] == 50 )
			{
				generatedJetton = Instantiate( m_Jetton50 );
			}
			else if ( newJettons[i] == 100 )
			{
				generatedJetton = Instantiate( m_Jetton100 );
			}
			else if ( newJettons[i] == 500 )
			{
				generatedJetton = Instantiate( m_Jetton500 );
			}
			else if ( newJettons[i] == 1000 )
			{
				generatedJetton = Instantiate( m_Jetton1000 );
			}

			generatedJetton.transform.SetParent( transform );


			//jen v pripade, ze je prostrednictvim UserRequest (ctyri tlacitka) volano generovani z prostredku
			if ( parentJettons.Count > 0 ) //vim, ze to je blbe, ale ted nic lepsiho nenapadlo
			{
				Vector2 pos = getMeJettonPosition( new Vector2( generationPosition.x, generationPosition.y ), i + 1 );
				Vector3 targetPosition = new Vector3( pos.x, yPos, pos.y );
				yPos += GameController3D.sm_JettonThickness;
				generatedJetton.showOnWCPosition( targetPosition, 0.1f, new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
			else
			{
				Vector3 presentationPosition = getMeJettonPresentationPosition( i + 1, newJettons.Count );
				generatedJetton.transform.position = presentationPosition;

				generatedJetton.makePresentation( new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
		}
	}

	/// <summary>
	/// Vraci pozici dane castky zetonu + vlastni vrameno do cela (podle poctu polozek newJettons)
	/// </summary>
	/// <param name="counter"></param>
	/// <param name="overallJettons"></param>
	/// <returns></returns>
	private Vector3 getMeJettonPresentationPosition( int counter, int overallJettons )
	{
		float extraX = 0;
		if ( overallJettons == 2 )
		{
			extraX = 0.35f;
		}

		if ( counter == 1 )
		{
			return new Vector3( extraX, 2.5f, 0 );
		}
		else if ( counter == 2 )
		{
			return new Vector3( -0.7f + extraX, 2.5f, 0 );
		}
		else if ( counter == 3 )
		{
			return new Vector3( 0.7f, 2.5f, 0 );
		}
		else if ( counter == 4 )
		{
			return new Vector3( 0.35f, 2.5f, -0.6f );
		}
		else if ( counter == 5 )
		{
			return new Vector3( -0.35f, 2.5f, -0.6f );
		}
		else if ( counter == 6 )
		{
			return new Vector3( -0.35f, 2.5f, 0.6f );
		}
		else if ( counter == 7 )
		{
			return new Vector3( 0.35f, 2.5f, 0.6f );
		}
		else if ( counter == 8 )
		{
			return new Vector3( 0f, 2.5f, 1.2f );
		}
		else if ( counter == 9 ) //asi se nepouzije nikdy je to tady pro jistotu
		{
			return new Vector3( 0, 2.5f, -1.2f );
		}

		//default hodnota v pripade, ze je to nastaveno neprislusne, je vlastne z-px, ktery tam nikdy nebude
		return new Vector3( 0, 2.5f, -3f );
	}


	/// <summary>
	/// Vraci pozici mozneho umisteni nasledujiciho zetonu v linii - hodinova, kde centrum le 60-40 za vektorove - PROTOTYPNI VERZE
	/// </summary>
	/// <returns>The me next jetton position.</returns>
	private Vector2 getMeJettonPosition( Vector2 centerPosition, int counter )
	{
		if ( counter == 1 )
		{
			return new Vector2( centerPosition.x, centerPosition.y + 0.65f );
		}
		else if ( counter == 2 )
		{
			return new Vector2( centerPosition.x + 0.45f, centerPosition.y + 0.45f );
		}
		else if ( counter == 3 )
		{
			return new Vector2( centerPosition.x - 0.45f, centerPosition.y + 0.45f );
		}
		else if ( counter == 4 )
		{
			return new Vector2( centerPosition.x + 0.65f, centerPosition.y );
		}
		else if ( counter == 5 )
		{
			return new Vector2( centerPosition.x - 0.65f, centerPosition.y );
		}
		else if ( counter == 6 )
		{
			return new Vector2( centerPosition.x + 0.45f, centerPosition.y - 0.45f );
		}
		else if ( counter == 7 )
		{
			return new Vector2( centerPosition.x - 0.45f, centerPosition.y - 0.45f );
		}

		return new Vector2( centerPosition.x, centerPosition.y + 0.65f );
	}

	/// <summary>
	/// Callback funkce, ktera ma za ukol umistit jetton na aktualni pozici v baru (pri inicializaci zetonu)
	/// </summary>
	/// <param name="whichJetton"></param>
	public void jettonIsShownOnStartingPosition( Jetton3D whichJetton )
	{
		Vector3 targetPosition = getMeBottomPanelPositionForJetton( whichJetton );
		StartCoroutine( whichJetton.moveJettonToPositionCoroutine( targetPosition, 0.7f, true ) );
	}

	/// <summary>
	/// Provede nastaveni anchor_position tak, aby se to vyplnilo korektne v bottom baru
	/// </summary>
	private void prepareJettonsBarForNewJettons( List<int> newJettons, List<Jetton3D> parentJettons )
	{
		//vyrusim veskerou kolizni vrstvu
		m_Jettons2BottomAnchors.Clear();

		//vyberu vsechny druhy zetonu, co jsou tam
		List<int> jettonTypes = new List<int>();

		//nejprve fillnu hodnotama ze vstupu
		foreach ( int typeCandidate in newJettons )
		{
			if ( !jettonTypes.Contains( typeCandidate ) )
			{
				jettonTypes.Add( typeCandidate );
			}
		}
		//pak fillnu hodnotami z bottom baru
		Jetton3D[] jettons = FindObjectsOfType<Jetton3D>();
		for ( int i = 0; i < jettons.Length; i++ )
		{
			if ( !jettonTypes.Contains( jettons[i].value ) && !parentJettons.Contains( jettons[i] ) )
			{
				jettonTypes.Add( jettons[i].value );
			}
		}
		jettonTypes.Sort();

		//vyberu jenom tu pozici, kde budou provedene slide
		int remainingValues = 8 - jettonTypes.Count;
		int index = 0;

		int prependNulls = remainingValues / 2;
		int appendNulls = remainingValues - prependNulls;

		for ( int i = 0; i < 8; i++ )
		{
			if ( i < ( remainingValues / 2 ) )
			{
				continue;
			}
			if ( i >= ( 8 - appendNulls ) )
			{
				break;
			}

			m_Jettons2BottomAnchors.Add( jettonTypes[index], i );
			index++;
		}
	}

	public Vector3 getMeBottomPanelPositionForJetton( Jetton3D jetton )
	{
		if ( !m_Jettons2BottomAnchors.ContainsKey( jetton.value ) )
		{
			return new Vector3( -100, -100, -100 ); //schovavam zetony, pres ktery nelze prestat - pokud je tu tedy nechavam viset kazdej z puvodem na jinym miste, tak se zberou pri kliknuti na jeden z nich, ale pak se nevrati nazpet. Takze az neschovavam, tak uz to tak optam nebudu mit
		}

		//pozice na te dane pozici je pevna pro druh zetonu
		Vector3 roomForTheStack = m_JettonBottomAnchors[m_Jettons2BottomAnchors[jetton.value]].transform.position;

		//hodnota y je nezajimava, protoze se zvetsuje
		roomForTheStack = new Vector3( roomForTheStack.x, roomForTheStack.y, m_BottomBarJettonsZRef.transform.position.z );

		//jdu zjistit, kolik je na tom desetisloupku dane hodnoty zetonu
		List<Jetton3D> rackedStack = m_JettonsValue2ContainerStack[jetton.value];

		Vector3 anchorInWC = Vector3.zero;
		if ( rackedStack.Contains( jetton ) ) //zeton je uz v bluzinci
		{
			anchorInWC = new Vector3( roomForTheStack.x, jetton.transform.position.y, roomForTheStack.z );
		}
		else //bude se pridavat, takze zetonu chci zjistit slot pro zeton
		{
			m_JettonsValue2ContainerStack[jetton.value].Add( jetton );
			anchorInWC = new Vector3( roomForTheStack.x, 0.05f + ( m_JettonsValue2ContainerStack[jetton.value].Count - 1 ) * GameController3D.sm_JettonThickness, roomForTheStack.z );
		}

		return new Vector3( anchorInWC.x - m_Dispersion / 2 + UnityEngine.Random.Range( 0, m_Dispersion ), anchorInWC.y, anchorInWC.z - m_Dispersion / 2 + UnityEngine.Random.Range( 0, m_Dispersion ) );
	}


	/// <summary>
	/// Provede korekci vysky stohu zetonu v bottom baru podle soucasnych parametru
	/// </summary>
	public void correctBottomJettonsStacks( )
	{
		foreach ( KeyValuePair<int, List<Jetton3D>> jettonStack in m_JettonsValue2ContainerStack )
		{
			List<Jetton3D> jettonsInValueRow = jettonStack.Value;
			float yPos = 0.05f;

			//zmena je umisten v zavislosti na z-souradnici ze vstupni
			for ( int i = 0; i < jettonsInValueRow.Count; i++ )
			{
				if ( jettonsInValueRow[i] != null )
				{
					jettonsInValueRow[i].transform.position = new Vector3( jettonsInValueRow[i].transform.position.x, yPos + i * GameController3D.sm_JettonThickness, jettonsInValueRow[i].transform.position.z );
				}
			}
		}
	}

	/// <summary>
	/// provede generaci zetonu vsech danych typu pres hrubou mapu, kde je jen kreace a nasledny presun
	/// </summary>
	/// <returns>The me jettons according to item.</returns>
	/// <param name="jettonsToGenerate">Jettons to generate.</param>
	private List<Jetton3D> generateJettonsAccordingToInput( List<int> jettonsToGenerate, Jetton3D parentJetton )
	{
		List<Jetton3D> generatedJetton = new List<Jetton3D>();
		//jako start se vygeneruje vsechno, co bude padat
		for ( int i = 0; i < jettonsToGenerate.Count; i++ )
		{
			Jetton3D generatedObject = null;
			if ( jettonsToGenerate[i] == 1 )
			{
				generatedObject = Instantiate( m_Jetton1 );
			}
			else if ( jettonsToGenerate[i] == 5 )
			{
				generatedObject = Instantiate( m_Jetton5 );
			}
			else if ( jettonsToGenerate[i] == 10 )
			{
				generatedObject = Instantiate( m_Jetton10 );
			}
			else if ( jettonsToGenerate[i] == 25 )
			{
				generatedObject = Instantiate( m_Jetton25 );
			}
			else if ( jettonsToGenerate[i] == 50 )
			{
				generatedObject = Instantiate( m_Jetton50 );
			}
			else if ( jettonsToGenerate[i] == 100 )
			{
				generatedObject = Instantiate( m_Jetton100 );
			}
			else if ( jettonsToGenerate[i] == 500 )
			{
				generatedObject = Instantiate( m_Jetton500 );
			}
			else if ( jettonsToGenerate[i] == 1000 )
			{
				generatedObject = Instantiate( m_Jetton1000 );
			}

			generatedJetton.Add( generatedObject );

			generatedObject.transform.SetParent( transform );
			if ( parentJetton != null )
			{
				int index = parentJetton.transform.GetSiblingIndex(); //pozice rodice ve strome
				generatedObject.transform.SetSiblingIndex( index );

				//malinko se posune zpet na v-ose, aby se mohly zvyraznit spravne sloty, na ktere se dojde
				generatedObject.showOnWCPosition( parentJetton.transform.position, 0.1f, new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
			else
			{
				//zvo zvolim ji do stredu
				generatedObject.showOnWCPosition( new Vector2( 0, 0 ), 0.5f, new Jetton3DIsShownOnPositionCallback( jettonIsShownOnStartingPosition ) );
			}
		}

		return generatedJetton;
	}

	/// <summary>
	/// Mam tritky pro zviditelnovani v zavislosti na hodnote
	/// </summary>
	private GameObject positionAnchorVisualiser( Jetton3D jetton )
	{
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

	#endregion

	#region gameover logic


	/// <summary>
	/// Dojde vytahnuti karty, ktere je sice other jak dole - ale tetka tam stejne nechta - pak ma bohuzel povinnost zopakovat zpet z baru stisknout na plocha
	/// </summary>
	public void getMeNextCard()
	{
		Debug.Log( "GameController3D.getMeNextCard() -> m_RoundsCounter = " + m_RoundsCounter );
		if ( m_ReadyCards.Count == 0 )
		{
			Debug.LogError( "GameController::getMeNextCard() -> No cards in package!" );
			return;
		}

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

		m_CardOnTop = m_ReadyCards[0];
		m_ReadyCards.RemoveAt( 0 );

		//najit a vratit na miste nalezenou puvodni desku
		CardInner cardA = null;
		CardInner cardB = null;
		CardInner cardC = null;

		//misto se vytahne zpet karta naopak to sem nastavim die
		if ( m_RoundsCounter == 7 && !isWinningCard( m_CardOnTop ) )
		{
			//je to prava ukazka, ale musi skoro jako minigame
			//karty se nastavi tak, aby byla 100% predpovida spravnosti
			if ( isWinningCard( m_ReadyCards[1] ) || isWinningCard( m_ReadyCards[2] ) )
			{
				int predictedCards = isWinningCard( m_ReadyCards[1] ) ? 2 : 3;
				if ( predictedCards == 2 )
				{
					int generateSequenceType = UnityEngine.Random.Range( 0, 100 );
					if ( generateSequenceType < 50 )
					{
						cardA = m_CardOnTop;
						cardB = m_ReadyCards[1];
					}
					else
					{
						cardA = m_ReadyCards[1];
						cardB = m_CardOnTop;
					}

					//pozice u finalnich kotev se preorganizuji na centralni
					m_FinalSlotsBelow[0].transform.position = new Vector3( -0.5f, m_FinalSlotsBelow[0].transform.position.y, m_FinalSlotsBelow[0].transform.position.z );
					m_FinalSlotsBelow[1].transform.position = new Vector3( 0.5f, m_FinalSlotsBelow[1].transform.position.y, m_FinalSlotsBelow[1].transform.position.z );
				}
				else if ( predictedCards == 3 )
				{
					int generateSequenceType = UnityEngine.Random.Range( 0, 4 );
					if ( generateSequenceType == 0 )
					{
						//tohle platne karty	
						cardA = m_CardOnTop;
						cardB = m_ReadyCards[1];
						cardC = m_ReadyCards[2];
					}
					else if ( generateSequenceType == 1 )
					{
						cardA = m_ReadyCards[1];
						cardB = m_ReadyCards[2];
						cardC = m_CardOnTop;
					}
					else if ( generateSequenceType == 2 )
					{
						cardA = m_ReadyCards[2];
						cardB = m_CardOnTop;
						cardC = m_ReadyCards[1];
					}
					else if ( generateSequenceType == 3 )
					{
						cardA = m_ReadyCards[2];
						cardB = m_ReadyCards[1];
						cardC = m_CardOnTop;
					}
					else if ( generateSequenceType == 4 )
					{
						cardA = m_CardOnTop;
						cardB = m_ReadyCards[2];
						cardC = m_ReadyCards[1];
					}

					//V2.5.0 - karty posunout na posledni chvili na odpovidajici sloty - uvod do zlepseni verze
					m_FinalSlotsBelow[0].transform.position = new Vector3( 0, m_FinalSlotsBelow[0].transform.position.y, m_FinalSlotsBelow[0].transform.position.z );
					m_FinalSlotsBelow[1].transform.position = new Vector3( 1, m_FinalSlotsBelow[1].transform.position.y, m_FinalSlotsBelow[1].transform.position.z );
					m_FinalSlotsBelow[2].transform.position = new Vector3( -1, m_FinalSlotsBelow[2].transform.position.y, m_FinalSlotsBelow[2].transform.position.z );
				}


				m_FinalCardA = m_Dealer.moveCardFromStartingSlotToSomeFinalSlotPosition( cardA.cardColor, cardA.cardValue, m_FinalSlotsBelow[0] );
				m_FinalCardB = m_Dealer.moveCardFromStartingSlotToSomeFinalSlotPosition( cardB.cardColor, cardB.cardValue, m_FinalSlotsBelow[1] );

				m_FinalCardC = null;
				if ( predictedCards == 3 )
				{
					m_FinalCardC = m_Dealer.moveCardFromStartingSlotToSomeFinalSlotPosition( cardC.cardColor, cardC.cardValue, m_FinalSlotsBelow[2] );
				}


				//zapnu interaktivitu na vytazenych kartach (s ohledem na chybejici vstupni kartu)
				if ( m_FinalCardA != null )
				{
					m_FinalCardA.interactable = true;
				}
				if ( m_FinalCardB != null )
				{
					m_FinalCardB.interactable = true;
				}
				if ( m_FinalCardC != null )
				{
					m_FinalCardC.interactable = true;
				}

				m_FinalCardInnerA = cardA;
				m_FinalCardInnerB = cardB;
				m_FinalCardInnerC = cardC;

				if ( isWinningCard( m_FinalCardInnerA ) )
				{
					m_WinCard = m_FinalCardInnerA;
				}
				else if ( isWinningCard( m_FinalCardInnerB ) )
				{
					m_WinCard = m_FinalCardInnerB;
				}
				else if ( isWinningCard( m_FinalCardInnerC ) )
				{
					m_WinCard = m_FinalCardInnerC;
				}

				showFinalCardSelectionBackground();
				m_Voice.playVoice( EVoiceType.BONUS_CARD, 1 );

				return; //paralelni tah nemkne
			}
		}


		Vector3 incomingCardPosition = getMeCardPosition( m_CardOnTop );
		//kontrola, zda nedochazi ke kriticke vzdalenosti - vytvoreni anchoru pro nahodny let karet a nalezeni contactPoint pro fysikalni engine
		Vector3 targetCardPosition = Vector2.zero;
		Vector3 centerPanelPosition = new Vector3( m_CardsPanelTopLeftAnchor.transform.position.x + ( m_CardsPanelTopRightAnchor.transform.position.x - m_CardsPanelTopLeftAnchor.transform.position.x ) / 2,
												  0,
												  m_CardsPanelBottomLeftAnchor.transform.position.z + ( m_CardsPanelTopLeftAnchor.transform.position.z - m_CardsPanelBottomLeftAnchor.transform.position.z ) / 2 );
		float offset = 1.2f;
		if ( incomingCardPosition.x <= centerPanelPosition.x ) //na levou stranu
		{
			targetCardPosition = new Vector3( centerPanelPosition.x + ( m_CardsPanelTopRightAnchor.transform.position.x - centerPanelPosition.x ) / 2, offset, centerPanelPosition.z );
		}
		else
		{
			targetCardPosition = new Vector3( m_CardsPanelTopLeftAnchor.transform.position.x + ( centerPanelPosition.x - m_CardsPanelTopLeftAnchor.transform.position.x ) / 2, offset, centerPanelPosition.z );

		}
		m_TargetSlot.transform.position = new Vector3( targetCardPosition.x, m_TargetSlot.transform.position.y, targetCardPosition.z );
		m_TargetSlot.transform.eulerAngles = new Vector3( m_TargetSlot.transform.eulerAngles.x, UnityEngine.Random.Range( -4f, 4f ), m_TargetSlot.transform.eulerAngles.z );

		m_Dealer.moveCardFromStartingPositionToTargetPosition( m_CardOnTop.cardColor, m_CardOnTop.cardValue );
	}

	public void manuallySelectedCard( Card3D selectedCard )
	{
		CardInner selectedInnerCard = null;
		if ( selectedCard == m_FinalCardA )
		{
			selectedInnerCard = m_FinalCardInnerA;
			if ( m_FinalCardInnerB != null ) //B je platne
			{
				if ( m_FinalCardInnerB == m_WinCard ) //B je spravne (neboli A je spatne)
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[1].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[1].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerB.cardColor, m_FinalCardInnerB.cardValue, m_FinalSlotsBelow[1], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerB.cardColor, m_FinalCardInnerB.cardValue, m_FinalSlotsBelow[1], m_Dealer.roundStartingSlot, false );
				}
			}
			if ( m_FinalCardInnerC != null ) //C je platne
			{
				if ( m_FinalCardInnerC == m_WinCard )
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[2].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[2].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerC.cardColor, m_FinalCardInnerC.cardValue, m_FinalSlotsBelow[2], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerC.cardColor, m_FinalCardInnerC.cardValue, m_FinalSlotsBelow[2], m_Dealer.roundStartingSlot, false );
				}
			}
		}
		else if ( selectedCard == m_FinalCardB )
		{
			selectedInnerCard = m_FinalCardInnerB;
			if ( m_FinalCardInnerA != null )
			{
				if ( m_FinalCardInnerA == m_WinCard )
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[0].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[0].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerA.cardColor, m_FinalCardInnerA.cardValue, m_FinalSlotsBelow[0], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerA.cardColor, m_FinalCardInnerA.cardValue, m_FinalSlotsBelow[0], m_Dealer.roundStartingSlot, false );
				}
			}
			if ( m_FinalCardInnerC != null )
			{
				if ( m_FinalCardInnerC == m_WinCard )
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[2].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[2].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerC.cardColor, m_FinalCardInnerC.cardValue, m_FinalSlotsBelow[2], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerC.cardColor, m_FinalCardInnerC.cardValue, m_FinalSlotsBelow[2], m_Dealer.roundStartingSlot, false );
				}

			}
		}
		else if ( selectedCard == m_FinalCardC )
		{
			selectedInnerCard = m_FinalCardInnerC;
			if ( m_FinalCardInnerB != null )
			{
				if ( m_FinalCardInnerB == m_WinCard )
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[1].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[1].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerB.cardColor, m_FinalCardInnerB.cardValue, m_FinalSlotsBelow[1], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerB.cardColor, m_FinalCardInnerB.cardValue, m_FinalSlotsBelow[1], m_Dealer.roundStartingSlot, false );
				}
			}
			if ( m_FinalCardInnerA != null )
			{
				if ( m_FinalCardInnerA == m_WinCard )
				{
					//staticky musim zvednout objekt correctCordSlot o 0.05 nad zacatek - v emulaci na to bude asi muset byt nejaka metoda
					m_CorrectCardSlot.transform.position = new Vector3( m_FinalSlotsBelow[0].transform.position.x, m_CorrectCardSlot.transform.position.y, m_FinalSlotsBelow[0].transform.position.z );
					StartCoroutine( m_Dealer.moveCardFromFinalSlotToSlot( m_FinalCardInnerA.cardColor, m_FinalCardInnerA.cardValue, m_FinalSlotsBelow[0], m_CorrectCardSlot ) );
				}
				else
				{
					m_Dealer.moveParticularCardFromSlotToSlot( m_FinalCardInnerA.cardColor, m_FinalCardInnerA.cardValue, m_FinalSlotsBelow[0], m_Dealer.roundStartingSlot, false );
				}
			}
		}

		//odeberu interaktivitu bottom carddekum
		if ( m_FinalCardA != null )
		{
			m_FinalCardA.interactable = false;
		}
		if ( m_FinalCardB != null )
		{
			m_FinalCardB.interactable = false;
		}
		if ( m_FinalCardC != null )
		{
			m_FinalCardC.interactable = false;
		}

		m_CardOnTop = selectedInnerCard;
		moveFinalCardToCalculationPosition( selectedInnerCard, selectedCard );
		hideFinalCardSelectionBackground();

	}

	private void moveFinalCardToCalculationPosition( CardInner finalCard, Card3D finalCard3D )
	{
		Vector3 incomingCardPosition = getMeCardPosition( finalCard );
		//kontrola, zda nedochazi ke kriticke vzdalenosti - vytvoreni anchoru pro nahodny let karet a nalezeni contactPoint pro fysikalni engine
		Vector3 targetCardPosition = Vector2.zero;
		Vector3 centerPanelPosition = new Vector3( m_CardsPanelTopLeftAnchor.transform.position.x + ( m_CardsPanelTopRightAnchor.transform.position.x - m_CardsPanelTopLeftAnchor.transform.position.x ) / 2,
												  0,
												  m_CardsPanelBottomLeftAnchor.transform.position.z + ( m_CardsPanelTopLeftAnchor.transform.position.z - m_CardsPanelBottomLeftAnchor.transform.position.z ) / 2 );
		float offset = 1.2f;
		if ( incomingCardPosition.x <= centerPanelPosition.x ) //na levou stranu
		{
			if ( incomingCardPosition.z >= centerPanelPosition.z )
			{
				targetCardPosition = new Vector3( centerPanelPosition.x + ( m_CardsPanelTopRightAnchor.transform.position.x - centerPanelPosition.x ) / 2, offset, centerPanelPosition.z + ( m_CardsPanelTopRightAnchor.transform.position.z - centerPanelPosition.z ) / 2 );
			}
			else
			{
				targetCardPosition = new Vector3( centerPanelPosition.x + ( m_CardsPanelTopRightAnchor.transform.position.x - centerPanelPosition.x ) / 2, offset, m_CardsPanelBottomRightAnchor.transform.position.z + ( centerPanelPosition.z - m_CardsPanelBottomRightAnchor.transform.position.z ) / 2 );
			}
		}
		else
		{
			if ( incomingCardPosition.z >= centerPanelPosition.z )
			{
				targetCardPosition = new Vector3( m_CardsPanelTopLeftAnchor.transform.position.x + ( centerPanelPosition.x - m_CardsPanelTopLeftAnchor.transform.position.x ) / 2, offset, centerPanelPosition.z + ( m_CardsPanelTopRightAnchor.transform.position.z - centerPanelPosition.z ) / 2 );
			}
			else
			{
				targetCardPosition = new Vector3( m_CardsPanelTopLeftAnchor.transform.position.x + ( centerPanelPosition.x - m_CardsPanelTopLeftAnchor.transform.position.x ) / 2, offset, m_CardsPanelBottomRightAnchor.transform.position.z + ( centerPanelPosition.z - m_CardsPanelBottomRightAnchor.transform.position.z ) / 2 );

			}
		}
		m_TargetSlot.transform.position = new Vector3( targetCardPosition.x, m_TargetSlot.transform.position.y, targetCardPosition.z );

		m_Dealer.moveCardFromFinalSlotToTargetPosition( finalCard3D );
	}

	private bool isWinningCard( CardInner card )
	{
		foreach ( Jetton3D jetton in m_JettonsInGame )
		{
			List<GameObject> cardsBelow = jetton.catchAnchor.cardsBelow;
			foreach ( GameObject xCard in cardsBelow )
			{
				CardOnBoard com = xCard.GetComponent<CardOnBoard>();
				if ( com.cardColor == card.cardColor && com.cardValue == card.cardValue )
				{
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	#region placement visualisers switcher
	/// <summary>
	/// Jen schova vsechny visualisery - umistovaci
	/// </summary>
	public void hideAllPlacementVisualisers()
	{
		m_PositionJetton1.gameObject.SetActive( false );
		m_PositionJetton5.gameObject.SetActive( false );
		m_PositionJetton10.gameObject.SetActive( false );
		m_PositionJetton25.gameObject.SetActive( false );
		m_PositionJetton50.gameObject.SetActive( false );
		m_PositionJetton100.gameObject.SetActive( false );
		m_PositionJetton500.gameObject.SetActive( false );
		m_PositionJetton1000.gameObject.SetActive( false );
	}

	#endregion

	#region UI2D backgroung enabler

	public void showFinalCardSelectionBackground()
	{
		m_FinalCardSelectionBackground.gameObject.SetActive( true );
		m_FinalCardSelectionBackground.alpha = 0;
		StartCoroutine( showCardSelectionBackgroundRoutine( 0.6f ) );
	}

	public void hideFinalCardSelectionBackground()
	{
		m_FinalCardSelectionBackground.gameObject.SetActive( true );
		m_FinalCardSelectionBackground.alpha = 1;
		StartCoroutine( hideCardSelectionBackgroundRoutine( 0.5f ) );
	}

	/// <summary>
	/// Musi se spustit porad, protoze ve final stagi hra pozastavuje svoji praci, ale bacha
	/// </summary>
	/// <param name="duration"></param>
	/// <returns></returns>
	private IEnumerator showCardSelectionBackgroundRoutine( float duration )
	{
		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;

			m_FinalCardSelectionBackground.alpha = rate;
			yield return new WaitForEndOfFrame();
		}
		m_FinalCardSelectionBackground.alpha = 1;
	}

	private IEnumerator hideCardSelectionBackgroundRoutine( float duration )
	{
		float elapsedTime = 0;
		while ( elapsedTime < duration )
		{
			elapsedTime += Time.deltaTime;
			float rate = 1f - ( elapsedTime / duration );
			m_FinalCardSelectionBackground.alpha = rate;
			yield return new WaitForEndOfFrame();
		}
		m_FinalCardSelectionBackground.alpha = 0;
		m_FinalCardSelectionBackground.gameObject.SetActive( false );
	}
	#endregion

	#region incoming card show
	//Krome toho, ze se prichozi karta presune do pole, je taky otocena na ty fyzikalni karty
	private IEnumerator moveIncomingCardToCardPanel( Vector3 targetPosition )
	{
		float elapsedTime = 0;
		while ( elapsedTime < m_IncomingCardDuration )
		{
			m_IncomingCard.transform.position = Vector3.Lerp( m_IncomingCardStartingPosition, targetPosition, ( elapsedTime / m_IncomingCardDuration ) );
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		//sputi se otaceni karty
		StartCoroutine( m_IncomingCard.showCardBelow( 0.5f, m_FlippingDuration, m_CardOnTop, new CardBellowShown( cardFlipped ) ) );
	}


	public void cardFlipped()
	{
		float jackpot = calculateJackpot();

		//movne se pod vykreslovakem karet
		StartCoroutine( m_Dealer.moveCardToDiscardPosition( m_JackpotCardsPosition[m_RoundsCounter - 1], jackpot ) );
	}

	#endregion
	#region get rights of theri

	//ziska informaci o poloze karty na hraci plose
	private Vector3 getMeCardPosition( CardInner cardInner )
	{
		foreach ( CardOnBoard cardOnBoard in m_CardsOnBoard )
		{
			if ( cardOnBoard.cardColor == cardInner.cardColor && cardOnBoard.cardValue == cardInner.cardValue )
			{
				return cardOnBoard.transform.position;
			}
		}

		return Vector3.zero;
	}
	#endregion
	#region cards sections

	private void prepareCards()
	{
		List<CardInner> cardPool = new List<CardInner>();

		int cardSections = UnityEngine.Random.Range( 1, 3 ); //konkretni - 2

		//castecne budou vymeneny
		if ( cardSections == 1 )
		{
			addWhole( cardPool );
		}
		else if ( cardSections == 2 )
		{
			addRoundRobin( cardPool );
		}
		else if ( cardSections == 3 )
		{
			List<int> cardSectionSequence = new List<int>( new int[] { 1, 2, 3, 4 } );

			//vsechny puvodne navratim

			while ( cardSectionSequence.Count > 0 )
			{
				int randomPosition = UnityEngine.Random.Range( 0, cardSectionSequence.Count - 1 );
				int randomSequenceIter = cardSectionSequence[randomPosition];
				cardSectionSequence.Remove( randomPosition );

				if ( randomSequenceIter == 1 )
				{
					addAcorns( cardPool );
				}
				else if ( randomSequenceIter == 2 )
				{
					addGreen( cardPool );
				}
				else if ( randomSequenceIter == 3 )
				{
					addHearts( cardPool );
				}
				else
				{
					addRiffleBalls( cardPool );
				}
			}
		}
		//z pool se vybere 32 karet, ktere se budou pouzivat ve hre a vlozi do ready cards

		m_ReadyCards.Clear();
		while ( m_ReadyCards.Count < 32 )
		{
			int selection = UnityEngine.Random.Range( 0, cardPool.Count );
			m_ReadyCards.Add( cardPool[selection] );
			cardPool.Remove( cardPool[selection] );
		}
	}

	public void playBackgroundAudio()
	{
		int randomizer = UnityEngine.Random.Range( 0, 100 );
		if ( randomizer < 33 )
		{
			m_BackgroundAudio.clip = m_AmbientSoundA;
		}
		else if ( randomizer < 66 )
		{
			m_BackgroundAudio.clip = m_AmbientSoundB;
		}
		else
		{
			m_BackgroundAudio.clip = m_AmbientSoundC;
		}
		m_BackgroundAudio.Play();
	}

	public void stopBackgroundAudio()
	{
		m_BackgroundAudio.Stop();
	}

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
