/*
 * Runs the 2D table, with envelope cards or 3D cards, from its buy panel through betting, drawing
 * and paying, and checks how card sizes and panels follow the screen. Unlike the 3D table, each
 * test builds its own table with newTable. Where chips are needed, buyAndStart buys offer1 and
 * closes the panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests2D : Table2DFixture
{
	[Fact]
	public void TheTableStartsWithTheBuyPanelAndAnOfferBringsChipsAtOnce()
	{
		// A new 2D table opens the buy panel and stays paused until the panel is closed.
		newTable(false);
		Assert.True(gc.m_GetChipsPanel.gameObject.activeSelf);
		Assert.True(gc.gameProgressPaused);

		// offer1 credits 20$ at once, but the chips reach the bar as two 10s only after 1.5 s,
		// while the countdown fill stays full.
		m_Table.run("click offer1");
		Assert.Equal("20$", gc.m_WalletValueLbl.text);
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { 10, 10 }, m_Table.barChips());
		Assert.Equal(1, gc.m_JettonBottomAnchors.Count(a => a.isOn));
		Assert.Equal(1f, gc.m_CloseRoundFill.fillAmount);

		m_Table.run("click back");
		EngineHost.Run(2f);
		Assert.False(gc.gameProgressPaused);
		Assert.True(gc.m_CloseRoundFill.fillAmount < 1f);
	}

	[Fact]
	public void ChipsOnCardsGetHighlightsOfTheCardSizeAndSplit()
	{
		newTable(false);
		buyAndStart();
		// The highlight for four cards is twice the single card size each way, 276 × 454 against
		// 138 × 227, and the chip dragged to out ends in the bar.
		m_Table.run("drag 10 to H7+H8+D7+D8");
		m_Table.run("drag 10 to out");
		EngineHost.Run(1f);
		Assert.Equal(new[] { "10 on H7+H8+D7+D8 (highlight (276.00, 454.00))" }, m_Table.boardChips());
		Assert.Equal(new[] { 10 }, m_Table.barChips());

		m_Table.run("dclick 10");
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { 5, 5 }, m_Table.barChips());
		m_Table.run("drag 5 to S9");
		EngineHost.Run(0.5f);
		Assert.Contains("5 on S9 (highlight (138.00, 227.00))", m_Table.boardChips());
	}

	[Fact]
	public void AnEnvelopeGameDrawsSevenCardsPaysAndStartsAgain()
	{
		newTable(false);
		buyAndStart();
		m_Table.run("drag 10 to H7");
		m_Table.run("drag 10 to C9");
		arrangeDeck("H7");
		m_Table.run("click closeRound");

		drawUntil("H7");
		// The drawn envelope's win panel reads "+ 20$" with a space while the win label reads
		// "+20$", and its sprite is one of the card backs.
		Assert.True(gc.m_IncomingCard.m_WinPanel.gameObject.activeSelf);
		Assert.Equal("+ 20$", gc.m_IncomingCard.m_WinValue.text);
		Assert.Contains(gc.m_IncomingCard.GetComponent<UnityEngine.UI.Image>().sprite, gc.m_CardsBacks);
		Assert.Equal("+20$", gc.m_WinValueLbl.text);
		Assert.Equal("+10$", gc.m_BalanceValueLbl.text);
		Assert.Equal("40$", gc.m_WalletValueLbl.text);

		// After the win only one card object is left, the hearts card, moved to the first jackpot
		// position.
		EngineHost.Run(5f);
		Card around = Object.FindObjectsOfType<Card>().Single();
		Assert.Equal(ECardColor.HEARTS, around.cardColor);
		Assert.Equal(gc.m_JackpotCardsPosition[0].transform.position, around.transform.position);

		// The game ends when the buy panel opens again, within 120 s of game time; the board and
		// cards are then cleared and the balance reads "0 $" with a space.
		runUntil(() => gc.m_GetChipsPanel.gameObject.activeSelf, 120);
		EngineHost.Run(1f);
		Assert.Empty(m_Table.boardChips());
		Assert.Empty(Object.FindObjectsOfType<Card>());
		Assert.Equal("0 $", gc.m_BalanceValueLbl.text);
	}

	[Fact]
	public void ThreeDCardsAreDealtAndTheirWinShown()
	{
		newTable(true);
		buyAndStart();
		// The 10 chip covers two cards, so drawing H8 pays +10$, and the dealt 3D card is the top
		// of the target slot.
		m_Table.run("drag 10 to H7+H8");
		arrangeDeck("H8");
		m_Table.run("click closeRound");
		drawUntil("H8");
		Assert.Equal("+ 10$", gc.m_WinPanelFor3DCard.m_WinValue.text);
		Card3D dealt = gc.m_TargetSlot.topCard();
		Assert.Equal(ECardColor.HEARTS, dealt.cardColor);
		Assert.Equal(ECardValue._8, dealt.cardValue);

		// After 3.5 s the win panel is hidden and the card has moved into the first jackpot slot.
		EngineHost.Run(3.5f);
		Assert.False(gc.m_WinPanelFor3DCard.gameObject.activeSelf);
		Assert.Contains(dealt, gc.m_JackpotCardsPosition[0].cardList);
	}

	[Fact]
	public void PanelsFollowTheScreenRatioAndAmbientsFollowEachOther()
	{
		newTable(false);
		// The default screen gives 138 × 227 cards; at 1024 × 768 they shrink to 130 × 213, and a
		// square 1000 × 1000 screen gives zero card size.
		Assert.Equal(new Vector2(138, 227), m_Layouting().cardSize);
		m_Table.run("screen 1024 768");
		Assert.Equal(new Vector2(130, 213), m_Layouting().cardSize);
		Assert.Equal(new Vector2(300, -240), m_Layouting().m_LeftPanel.sizeDelta);
		m_Table.run("screen 1000 1000");
		Assert.Equal(Vector2.zero, m_Layouting().cardSize);

		AudioSource ambient = m_Table.m_Ambient.GetComponent<AudioSource>();
		Assert.True(ambient.isPlaying);
		// The ambient sound is still playing 1.1 s later.
		EngineHost.Run(1.1f);
		Assert.True(ambient.isPlaying);
	}

	/// <summary>
	/// Shortcut to the table's layout component.
	/// </summary>
	PanelLayouting m_Layouting() { return m_Table.m_Layouting; }
}
