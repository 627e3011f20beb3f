using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameController3D's table as its scene holds it: the board of 32 cards (and their poker-style
/// variants) in four rows by suit, the chip anchors over them, the chip bar in front, the dealer
/// with its deck and slots, the HUD, the style menu and the buy panel. The camera looks straight
/// down on the board.
/// </summary>
public class Table3D : Table
{
	public GameController3D m_Controller;
	public Dealer m_Dealer;
	public List<CardOnBoard> m_OldStyleCards = new List<CardOnBoard>();
	public List<CardOnBoard> m_PokerCards = new List<CardOnBoard>();
	public UILayerAdjuster m_HudAdjuster;


	public Table3D()
	{
		m_Camera = make<Camera>("Main Camera");
		m_Camera.tag = "MainCamera";
		m_Camera.transform.position = new Vector3(0, 10, 1);
		m_Camera.transform.eulerAngles = new Vector3(90, 0, 0);

		GameObject controllerObj = make("GameController3D", null, Vector3.zero, typeof(GameController3D), typeof(Purchaser));
		GameController3D gc = m_Controller = controllerObj.GetComponent<GameController3D>();

		buildBoard(gc);
		buildChips(gc);
		buildDealer(gc);
		buildHud(gc);
		buildEffects(gc);
		buildAudio(gc);

		CameraAdjuster cameraAdjuster = m_Camera.gameObject.AddComponent<CameraAdjuster>();
		cameraAdjuster.m_Camera = m_Camera;
		cameraAdjuster.m_TableRenderer = gc.m_PokerTable.GetComponent<Renderer>();
	}

	static Vector3 cardPosition(int suit, int value)
	{
		return new Vector3(-2.1f + value * 0.6f, 0, 2.4f - suit * 0.8f);
	}

	void buildBoard(GameController3D gc)
	{
		gc.m_PokerTable = make("PokerTable", null, new Vector3(0, -0.05f, 1), typeof(Renderer));
		gc.m_PokerTable.transform.localScale = new Vector3(6.4f, 0.1f, 5f);
		gc.m_OldStyleTable = make("OldStyleTable", null, new Vector3(0, -0.05f, 1), typeof(Renderer));
		gc.m_OldStyleTable.transform.localScale = new Vector3(6.4f, 0.1f, 5f);
		gc.m_OldStyleObjects.Add(make("OldStyleDecoration", null, Vector3.zero));
		gc.m_TargetPositionsCards.Add(make("TargetPositionCard", null, Vector3.zero, typeof(Renderer)).GetComponent<Renderer>());

		CardOnBoard[,] cards = new CardOnBoard[4, 8];
		for (int suit = 0; suit < 4; suit++)
		{
			for (int value = 0; value < 8; value++)
			{
				CardInner card = new CardInner(sm_Colors[suit], (ECardValue)value);
				CardOnBoard poker = boardCard(cardName(card.cardColor, card.cardValue) + " poker", card, cardPosition(suit, value));
				CardOnBoard old = boardCard(cardName(card.cardColor, card.cardValue), card, cardPosition(suit, value));
				old.m_PokerVariant = poker;
				cards[suit, value] = old;
				m_OldStyleCards.Add(old);
				m_PokerCards.Add(poker);
				gc.m_CardsOnBoard.Add(old);
				gc.m_OldStyleCards.Add(old.gameObject);
				gc.m_PokerCards.Add(poker.gameObject);
			}
		}

		addAnchors(cards, true, gc.m_JettonAnchors);

		gc.m_CardsPanelTopLeftAnchor = make("CardsPanelTopLeft", null, new Vector3(-2.4f, 0, 2.8f)).transform;
		gc.m_CardsPanelTopRightAnchor = make("CardsPanelTopRight", null, new Vector3(2.4f, 0, 2.8f)).transform;
		gc.m_CardsPanelBottomLeftAnchor = make("CardsPanelBottomLeft", null, new Vector3(-2.4f, 0, -0.4f)).transform;
		gc.m_CardsPanelBottomRightAnchor = make("CardsPanelBottomRight", null, new Vector3(2.4f, 0, -0.4f)).transform;
	}

	void buildChips(GameController3D gc)
	{
		for (int i = 0; i < 8; i++)
		{
			Jetton3D chip = make("Jetton" + sm_ChipValues[i], null, Vector3.zero, typeof(Jetton3D), typeof(Renderer), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource)).GetComponent<Jetton3D>();
			chip.m_Value = sm_ChipValues[i];
			foreach (string name in new[] { "m_DecompositionClip", "m_JettonOn1CardClip", "m_JettonOn2CardsClip", "m_JettonOn4CardsClip" })
			{
				set(chip, name, clip(name.Substring(2)));
			}
			chip.tag = "Jetton";
			set(gc, "m_Jetton" + sm_ChipValues[i], prefab(chip));
			GameObject visualiser = make("PositionJetton" + sm_ChipValues[i], null, Vector3.zero);
			visualiser.SetActive(false);
			set(gc, "m_PositionJetton" + sm_ChipValues[i], visualiser);
			gc.m_JettonBottomAnchors.Add(make("BottomAnchor" + i, null, new Vector3(-2.1f + i * 0.6f, 0, -1f)));
		}
		gc.m_BottomBarJettonsZRef = make("BottomBarJettonsZRef", null, new Vector3(0, 0, -1f));
		foreach (string name in new[] { "m_CardHighlight1x", "m_CardHighlight2xHorizontal", "m_CardHighlight2xVertical", "m_CardHighlight4x" })
		{
			set(gc, name, prefab(make(name.Substring(2), null, Vector3.zero, typeof(Renderer))));
		}
	}

	void buildDealer(GameController3D gc)
	{
		gc.m_TargetSlot = slot("TargetSlot", new Vector3(0, 1.2f, 1), true);
		m_Dealer = gc.m_Dealer = dealer(new Vector3(3.5f, 0, 3), new Vector3(-3.5f, 0, 3), gc.m_TargetSlot, gc.m_JackpotCardsPosition);
		gc.m_CorrectCardSlot = slot("CorrectCardSlot", new Vector3(0, 0.5f, 1), true);
		for (int i = 0; i < 3; i++)
		{
			gc.m_FinalSlotsBelow.Add(slot("FinalSlot" + i, new Vector3(i - 1, 0.3f, -0.2f), true));
		}
		for (int i = 0; i < 7; i++)
		{
			gc.m_JackpotCardsPosition.Add(slot("JackpotCardsPosition" + i, new Vector3(-3.1f, 0, 2.6f - i * 0.5f), true));
		}
	}

	void buildHud(GameController3D gc)
	{
		Transform canvas = make<RectTransform>("Canvas");
		hud(gc, canvas, gc.closeRoundBtnPressed, () => gc.getChipsBtnPressed(false));
		gc.m_FlipVisualBtn = addButton("flipVisual", canvas, gc.switchLayoutType);
		m_HudAdjuster = canvas.gameObject.AddComponent<UILayerAdjuster>();
		m_HudAdjuster.m_BalanceNotes = make<RectTransform>("BalanceNotes", canvas);
		m_HudAdjuster.m_LevelProgress = make<RectTransform>("LevelProgress", canvas);
		m_HudAdjuster.m_CloseRoundBtn = gc.m_CloseRoundBtn.GetComponent<RectTransform>();
		m_HudAdjuster.m_GetChipsBtn = gc.m_GetChipsBtn.GetComponent<RectTransform>();
		addButton("clearJettons", canvas, gc.clearJettonsBtnPressed);
		addButton("archiveJettons", canvas, gc.archiveJettons);

		gc.m_ShufflingForeground = make<Image>("ShufflingForeground", canvas);
		gc.m_ShufflingForeground.gameObject.SetActive(false);
		gc.m_FinalCardSelectionBackground = make<CanvasGroup>("FinalCardSelectionBackground", canvas);
		gc.m_FinalCardSelectionBackground.gameObject.SetActive(false);

		gc.m_IAPErrorPanel = make<RectTransform>("IAPErrorPanel", canvas);
		gc.m_IAPErrorLbl = label("IAPErrorLabel", gc.m_IAPErrorPanel);
		addButton("errorClose", gc.m_IAPErrorPanel, gc.closeIAPErrorPanel);

		VisualLayerMenu menu = gc.m_UILayer = make<VisualLayerMenu>("VisualLayerMenu", canvas);
		menu.m_CloseBtn = addButton("menuClose", menu.transform, menu.closeBtnPressed);
		menu.m_InfoBtn = addButton("info", menu.transform, menu.infoBtnPressed);
		menu.m_AudioBtn = addButton("audio", menu.transform, menu.audioBtnPressed);
		menu.m_OldStyleBtn = addButton("oldStyle", menu.transform, menu.retroStyleBtnPressed);
		menu.m_PokerStyleBtn = addButton("pokerStyle", menu.transform, menu.modernStyleBtnPressed);
		menu.m_OldStyleLbl = label("OldStyleLabel", menu.transform, "Old style");
		menu.m_PokerStyleLbl = label("PokerStyleLabel", menu.transform, "Poker style");
		menu.m_SelectInfoLbl = label("SelectInfoLabel", menu.transform, "Pick the cards' style");
		menu.m_TutorialAboveLbl = label("TutorialAboveLabel", menu.transform, "Put chips on the cards");
		menu.m_TutorialBelowLbl = label("TutorialBelowLabel", menu.transform, "A drawn card under a chip wins");

		BuyJettonsPanel panel = buyPanel(canvas);
		gc.m_GetChipsPanel = panel.GetComponent<RectTransform>();
		addButton("restorePurchases", panel.transform, () => gc.purchaser.restorePurchases());
		JettonsOffer ads = offerButton("adsOffer", panel.transform, 10, 0);
		ads.m_AdsBtn = true;
		m_Buttons["adsOffer"].onClick.AddListener(ads.adsOfferBtnPressed);

		gc.m_IncomingCard = incomingCard(canvas, new Vector3(3.5f, 1, 1));
	}

	void buildEffects(GameController3D gc)
	{
		gc.m_WinBackground = make<SpriteRenderer>("WinBackground");
		gc.m_WinTextBackground = make<SpriteRenderer>("WinTextBackground");
		gc.m_WinValueText = make("WinValueText", null, new Vector3(0, 2, 1), typeof(TextMesh), typeof(Renderer), typeof(MeshRendererLayer)).GetComponent<TextMesh>();
		gc.m_WinValueText.GetComponent<MeshRendererLayer>().m_SortingLayer = "Foreground";
		gc.m_WinValueText.GetComponent<MeshRendererLayer>().m_SortingOrderInLayer = 10;
		gc.m_WinCardEffect = make("WinCardEffect", null, Vector3.zero);
		foreach (GameObject effect in new[] { gc.m_WinBackground.gameObject, gc.m_WinTextBackground.gameObject, gc.m_WinValueText.gameObject, gc.m_WinCardEffect })
		{
			effect.SetActive(false);
		}
		foreach (string name in new[] { "m_GoldWinBackground", "m_GreenWinBackground", "m_BlueWinBackground", "m_GoldTextBackground", "m_GreenTextBackground", "m_BlueTextBackground" })
		{
			set(gc, name, sprite(name.Substring(2)));
		}

		gc.m_Rake = make<Rake>("Rake");
		gc.m_Rake.transform.position = new Vector3(0, 1.7f, 11);
		gc.m_Rake.m_Colliders.Add(make<BoxCollider>("RakeCollider", gc.m_Rake.transform));
	}

	void buildAudio(GameController3D gc)
	{
		audio(gc, "m_BackgroundAudio", "m_AmbientSoundA", "m_AmbientSoundB", "m_AmbientSoundC");

		Voice voice = gc.m_Voice = make("Voice", null, Vector3.zero, typeof(AudioSource), typeof(Voice)).GetComponent<Voice>();
		foreach (List<AudioClip> clips in new[] { voice.m_QuaterPriceClip, voice.m_HalfPriceClip, voice.m_OnePriceClip, voice.m_WellDoneClips, voice.m_BonusCardClips, voice.m_LuckyCombinationClips, voice.m_HighBetClips, voice.m_BigHitClips, voice.m_LostClips })
		{
			clips.Add(clip("Voice"));
		}
		voice.m_LostAgainClip = clip("LostAgain");
		voice.m_MiddleBetClip = clip("MiddleBet");
		voice.m_LowBetClip = clip("LowBet");
	}

	// input

	Jetton3D barChip(int value)
	{
		return UnityEngine.Object.FindObjectsOfType<Jetton3D>().Where(j => j.jettonIsDown && j.interactable && j.value == value).OrderByDescending(j => j.transform.position.y).FirstOrDefault();
	}

	protected override IEnumerable drag(int value, List<CardInner> from, string place, List<CardInner> to)
	{
		Jetton3D chip = from == null ? barChip(value) : findAnchor(m_Controller.m_JettonAnchors, from).jettonsOnAnchor.LastOrDefault(j => j && j.value == value);
		if (chip == null)
		{
			throw new ArgumentException("no " + value + " chip to take " + (from == null ? "in the bar" : "on those cards"));
		}
		Vector3 target = to != null ? findAnchor(m_Controller.m_JettonAnchors, to).transform.position : (place == "bar" ? new Vector3(0, 0, -1f) : new Vector3(2.6f, 0, 1.2f));
		Vector3 start = chip.transform.position;
		EngineHost.SetMousePosition(m_Camera.WorldToScreenPoint(start));
		EngineHost.Send(chip.gameObject, "OnMouseDown");
		yield return null;
		foreach (object step in movePointer(start, target, p => m_Camera.WorldToScreenPoint(new Vector3(p.x, chip.transform.position.y, p.z)), () => EngineHost.Send(chip.gameObject, "OnMouseDrag")))
		{
			yield return step;
		}
		EngineHost.Send(chip.gameObject, "OnMouseUp");
	}

	protected override IEnumerable dclick(int value)
	{
		Jetton3D chip = barChip(value);
		if (chip == null)
		{
			throw new ArgumentException("no " + value + " chip in the bar");
		}
		for (int i = 0; i < 2; i++)
		{
			EngineHost.SetMousePosition(m_Camera.WorldToScreenPoint(chip.transform.position));
			EngineHost.Send(chip.gameObject, "OnMouseDown");
			yield return null;
			EngineHost.Send(chip.gameObject, "OnMouseUp");
			yield return null;
		}
	}

	protected override IEnumerable pick(CardInner card)
	{
		Card3D picked = m_Controller.m_FinalSlotsBelow.SelectMany(s => s.cardList).FirstOrDefault(c => c.cardColor == card.cardColor && c.cardValue == card.cardValue);
		if (picked == null)
		{
			throw new ArgumentException("no bonus card " + cardName(card.cardColor, card.cardValue) + " laid out");
		}
		EngineHost.Send(picked.gameObject, "OnMouseDown");
		yield break;
	}

	public List<int> barChips()
	{
		return UnityEngine.Object.FindObjectsOfType<Jetton3D>().Where(j => j.jettonIsDown).Select(j => j.value).OrderBy(v => v).ToList();
	}

	public List<string> boardChips()
	{
		List<string> chips = new List<string>();
		foreach (GameObject anchorObj in m_Controller.m_JettonAnchors)
		{
			CatchAnchor anchor = anchorObj.GetComponent<CatchAnchor>();
			foreach (Jetton3D chip in anchor.jettonsOnAnchor.Where(j => j))
			{
				chips.Add(chip.value + " on " + String.Join("+", anchorCardNames(anchor)));
			}
		}
		return chips;
	}

	protected override void show()
	{
		GameController3D gc = m_Controller;
		Console.WriteLine("level " + gc.m_LevelValueLbl.text + " (fill " + gc.m_LevelFill.fillAmount.ToString("0.00") + ") | win " + gc.m_WinValueLbl.text + " | balance " + gc.m_BalanceValueLbl.text + " | wallet " + gc.m_WalletValueLbl.text);
		Console.WriteLine("round fill " + gc.m_CloseRoundFill.fillAmount.ToString("0.00"));
		List<string> open = new List<string>();
		if (gc.m_UILayer.gameObject.activeSelf)
		{
			open.Add("style menu (" + String.Join(", ", m_Buttons.Where(b => b.Value.transform.parent == gc.m_UILayer.transform && b.Value.gameObject.activeSelf).Select(b => b.Key)) + (gc.m_UILayer.m_TutorialAboveLbl.gameObject.activeSelf ? ", tutorial shown" : "") + ")");
		}
		if (gc.m_GetChipsPanel.gameObject.activeSelf)
		{
			open.Add("buy chips");
		}
		if (gc.m_IAPErrorPanel.gameObject.activeSelf)
		{
			open.Add("purchase error \"" + gc.m_IAPErrorLbl.text + "\"");
		}
		if (gc.m_FinalCardSelectionBackground.gameObject.activeSelf)
		{
			open.Add("bonus card choice (" + String.Join(", ", gc.m_FinalSlotsBelow.SelectMany(s => s.cardList).Select(c => cardName(c.cardColor, c.cardValue))) + ")");
		}
		if (gc.m_WinValueText.gameObject.activeSelf)
		{
			open.Add("win \"" + gc.m_WinValueText.text + "\"");
		}
		Console.WriteLine("open: " + (open.Count > 0 ? String.Join("; ", open) : "none") + (gc.gameProgressPaused ? " (paused)" : ""));
		Console.WriteLine("bar: " + String.Join(", ", barChips().GroupBy(v => v).Select(g => g.Key + " x" + g.Count())));
		Console.WriteLine("board: " + String.Join("; ", boardChips()));
		Console.WriteLine("last card: " + lastCard(gc) + " | sparks on: " + String.Join(" ", m_OldStyleCards.Concat(m_PokerCards).Where(c => c.m_SparksEffect.activeSelf).Select(c => c.name)));
		Console.WriteLine("camera field of view " + m_Camera.fieldOfView.ToString("0.0") + " | HUD " + String.Join(", ", new[] { m_HudAdjuster.m_BalanceNotes, m_HudAdjuster.m_LevelProgress, m_HudAdjuster.m_CloseRoundBtn, m_HudAdjuster.m_GetChipsBtn }.Select(r => r.name + " scale " + r.localScale + " at " + r.anchoredPosition)));
	}
}
