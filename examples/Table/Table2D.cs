using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameController's table as its scene holds it: UI chips, the board of 32 cards in the x-y plane
/// in four rows by suit with the chip anchors over them, the bar's highlight anchors, the cards
/// laid around the board, the incoming card, the panels that PanelLayouting lays out, and the
/// dealer for 3D cards. The camera is orthographic and looks along z.
/// </summary>
public class Table2D : Table
{
	public GameController m_Controller;
	public PanelLayouting m_Layouting;
	public BackgroundAudio m_Ambient;

	public Table2D(bool cards3D)
	{
		m_Camera = make<Camera>("Main Camera");
		m_Camera.tag = "MainCamera";
		m_Camera.orthographic = true;
		m_Camera.orthographicSize = 5.4f;
		m_Camera.transform.position = new Vector3(0, 0, -10);

		Transform canvas = make<RectTransform>("Canvas");
		m_Layouting = make<PanelLayouting>("PanelLayouting", canvas);
		foreach (string name in new[] { "m_LeftPanel", "m_RightPanel", "m_GamePanel", "m_BottomPanel" })
		{
			set(m_Layouting, name, make<RectTransform>(name.Substring(2), canvas));
		}
		m_Layouting.m_CardsGridLayouter = make<GridLayoutGroup>("CardsGrid", canvas);

		GameController gc = m_Controller = make<RectTransform>("GameController", canvas).gameObject.AddComponent<GameController>();
		gc.m_CardsType = cards3D ? ECardsType._3D : ECardsType.Envelope;
		hud(gc, canvas, gc.closeRoundBtnPressed, () => gc.getChipsBtnPressed(false));
		audio(gc);

		BuyJettonsPanel panel = buyPanel(canvas);
		gc.m_GetChipsPanel = m_Layouting.m_GetChipsPanel = panel.GetComponent<RectTransform>();

		m_Ambient = make("BackgroundAudio", null, Vector3.zero, typeof(AudioSource), typeof(BackgroundAudio)).GetComponent<BackgroundAudio>();
		m_Ambient.m_Ambients.AddRange(new[] { clip("AmbientA"), clip("AmbientB"), clip("AmbientC") });

		buildBoard(gc, canvas);
		buildChips(gc, canvas);

		gc.m_TargetSlot = slot("TargetSlot", new Vector3(0, 0.8f, -1), true);
		gc.m_Dealer = dealer(new Vector3(6.5f, 3, -1), new Vector3(-6.5f, 3, -1), gc.m_TargetSlot, gc.m_JackpotCardsPosition);
		gc.m_WinPanelFor3DCard = make<RectTransform>("WinPanelFor3DCard", canvas).gameObject.AddComponent<WinPanelFor3DCard>();
		gc.m_WinPanelFor3DCard.m_WinValue = label("WinValue", gc.m_WinPanelFor3DCard.transform);
		gc.m_WinPanelFor3DCard.gameObject.SetActive(false);
		gc.m_IncomingCard = incomingCard(canvas, new Vector3(6.5f, 3, 0));
		gc.m_IncomingCard.m_WinPanel.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			gc.m_CardsBacks.Add(sprite("CardBack" + i));
		}
	}

	void buildBoard(GameController gc, Transform canvas)
	{
		CardOnBoard[,] cards = new CardOnBoard[4, 8];
		List<GameObject>[] prefabs = { gc.m_AcornsCards, gc.m_GreenCards, gc.m_HeartsCards, gc.m_RiffleBallCards };
		for (int suit = 0; suit < 4; suit++)
		{
			for (int value = 0; value < 8; value++)
			{
				CardInner card = new CardInner(sm_Colors[suit], (ECardValue)value);
				cards[suit, value] = boardCard(cardName(card.cardColor, card.cardValue), card, new Vector3(-3.5f + value, 3f - suit * 1.4f, 0), typeof(RectTransform));
				cards[suit, value].transform.SetParent(canvas);
				gc.m_CardsOnBoard.Add(cards[suit, value]);

				Card around = make<Image>("Card " + cardName(card.cardColor, card.cardValue)).gameObject.AddComponent<Card>();
				set(around, "m_Color", card.cardColor);
				set(around, "m_Value", card.cardValue);
				prefabs[suit].Add(prefab(around.gameObject));
			}
		}
		addAnchors(cards, false, gc.m_JettonAnchors);

		gc.m_CardsPanelTopLeftAnchor = make<RectTransform>("CardsPanelTopLeft", canvas);
		gc.m_CardsPanelTopLeftAnchor.position = new Vector3(-4, 3.8f, 0);
		gc.m_CardsPanelTopRightAnchor = make<RectTransform>("CardsPanelTopRight", canvas);
		gc.m_CardsPanelTopRightAnchor.position = new Vector3(4, 3.8f, 0);
		gc.m_CardsPanelBottomLeftAnchor = make<RectTransform>("CardsPanelBottomLeft", canvas);
		gc.m_CardsPanelBottomLeftAnchor.position = new Vector3(-4, -2, 0);
		gc.m_CardsPanelBottomRightAnchor = make<RectTransform>("CardsPanelBottomRight", canvas);
		gc.m_CardsPanelBottomRightAnchor.position = new Vector3(4, -2, 0);
		for (int i = 0; i < 7; i++)
		{
			gc.m_JackpotCardsPosition.Add(slot("JackpotCardsPosition" + i, new Vector3(-6f, 3.6f - i * 1.1f, 0), true));
		}
	}

	void buildChips(GameController gc, Transform canvas)
	{
		for (int i = 0; i < 8; i++)
		{
			Jetton chip = make<Image>("Jetton" + sm_ChipValues[i]).gameObject.AddComponent<Jetton>();
			chip.m_Value = sm_ChipValues[i];
			chip.tag = "Jetton";
			set(gc, "m_Jetton" + sm_ChipValues[i], prefab(chip));
			set(gc, "m_PositionJetton" + sm_ChipValues[i], make<Image>("PositionJetton" + sm_ChipValues[i], canvas).gameObject);
			JettonHighlight bar = make<Image>("BottomAnchor" + i, canvas).gameObject.AddComponent<JettonHighlight>();
			bar.transform.position = new Vector3(-3.5f + i, -4.3f, 0);
			gc.m_JettonBottomAnchors.Add(bar);
		}
		foreach (string name in new[] { "m_CardHighlight1x", "m_CardHighlight2xHorizontal", "m_CardHighlight2xVertical", "m_CardHighlight4x" })
		{
			set(gc, name, prefab(make<Image>(name.Substring(2))));
		}
	}

	// input

	Vector3 toScreen(Vector3 position)
	{
		return m_Camera.WorldToScreenPoint(position);
	}

	Jetton barChip(int value)
	{
		return UnityEngine.Object.FindObjectsOfType<Jetton>().LastOrDefault(j => j.jettonIsDown && j.interactable && j.value == value);
	}

	protected override IEnumerable drag(int value, List<CardInner> from, string place, List<CardInner> to)
	{
		CatchAnchor fromAnchor = from == null ? null : findAnchor(m_Controller.m_JettonAnchors, from);
		Jetton chip = from == null ? barChip(value) : UnityEngine.Object.FindObjectsOfType<Jetton>().LastOrDefault(j => !j.jettonIsDown && j.catchAnchor == fromAnchor && j.value == value);
		if (chip == null)
		{
			throw new ArgumentException("no " + value + " chip to take " + (from == null ? "in the bar" : "on those cards"));
		}
		Vector3 target = to != null ? findAnchor(m_Controller.m_JettonAnchors, to).transform.position : (place == "bar" ? new Vector3(0, -4.3f, 0) : new Vector3(6, 0, 0));
		Vector3 start = chip.transform.position;
		EngineHost.SetMousePosition(toScreen(start));
		chip.onBeginDrag();
		yield return null;
		foreach (object step in movePointer(start, target, toScreen, chip.onDrag))
		{
			yield return step;
		}
		chip.onEndDrag();
	}

	protected override IEnumerable dclick(int value)
	{
		Jetton chip = barChip(value);
		if (chip == null)
		{
			throw new ArgumentException("no " + value + " chip in the bar");
		}
		chip.onClick();
		yield return null;
		chip.onClick();
	}

	protected override IEnumerable pick(CardInner card)
	{
		throw new ArgumentException("the 2D table lays out no bonus cards");
	}

	public List<int> barChips()
	{
		return UnityEngine.Object.FindObjectsOfType<Jetton>().Where(j => j.jettonIsDown).Select(j => j.value).OrderBy(v => v).ToList();
	}

	public List<string> boardChips()
	{
		return UnityEngine.Object.FindObjectsOfType<Jetton>().Where(j => !j.jettonIsDown && j.catchAnchor != null)
			.Select(j => j.value + " on " + String.Join("+", anchorCardNames(j.catchAnchor)) + (j.cardsHightlight != null ? " (highlight " + j.cardsHightlight.GetComponent<RectTransform>().sizeDelta + ")" : "")).ToList();
	}

	protected override void show()
	{
		GameController gc = m_Controller;
		Console.WriteLine("level " + gc.m_LevelValueLbl.text + " | win " + gc.m_WinValueLbl.text + " | balance " + gc.m_BalanceValueLbl.text + " | wallet " + gc.m_WalletValueLbl.text);
		Console.WriteLine("round fill " + gc.m_CloseRoundFill.fillAmount.ToString("0.00") + " | card size " + m_Layouting.cardSize + " | ambient " + (m_Ambient.GetComponent<AudioSource>().clip != null ? m_Ambient.GetComponent<AudioSource>().clip.name : "none"));
		List<string> open = new List<string>();
		if (gc.m_GetChipsPanel.gameObject.activeSelf)
		{
			open.Add("buy chips");
		}
		if (gc.m_IncomingCard.m_WinPanel.gameObject.activeSelf)
		{
			open.Add("incoming card win \"" + gc.m_IncomingCard.m_WinValue.text + "\"");
		}
		if (gc.m_WinPanelFor3DCard.gameObject.activeSelf)
		{
			open.Add("3D card win \"" + gc.m_WinPanelFor3DCard.m_WinValue.text + "\"");
		}
		Console.WriteLine("open: " + (open.Count > 0 ? String.Join("; ", open) : "none") + (gc.gameProgressPaused ? " (paused)" : ""));
		Console.WriteLine("bar: " + String.Join(", ", barChips().GroupBy(v => v).Select(g => g.Key + " x" + g.Count())) + " | lit bar anchors " + gc.m_JettonBottomAnchors.Count(a => a.isOn));
		Console.WriteLine("board: " + String.Join("; ", boardChips()));
		List<Card> around = (List<Card>)get(gc, "m_CardsAround");
		Console.WriteLine("last card: " + lastCard(gc) + " | cards around the board: " + String.Join(" ", around.Select(c => cardName(c.cardColor, c.cardValue))));
	}
}
