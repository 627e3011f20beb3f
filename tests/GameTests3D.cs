/*
 * Plays whole rounds on the 3D table and checks the payouts. The win label is the running total of
 * a game's wins, and a winning chip pays its value, or its share when it covers several cards,
 * times a multiplier that grows with the card's place in the draw. One test plays on to the next
 * level.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameTests3D : Table3DFixture
{
	[Fact]
	public void ABetOnTheDrawnCardPaysAndTheNextGameStartsAtLevelTwo()
	{
		startGame();
		Assert.Equal(new[] { 5, 5, 10 }, m_Table.barChips());
		Assert.Equal("20$", gc.m_WalletValueLbl.text);

		m_Table.run("drag 5 to H7");
		EngineHost.Run(0.5f);
		Assert.Equal(new[] { "5 on H7" }, m_Table.boardChips());
		Assert.Equal("15$", gc.m_WalletValueLbl.text);
		Assert.Equal("-5$", gc.m_BalanceValueLbl.text);

		arrangeDeck("H7");
		m_Table.run("click closeRound");
		drawUntil("H7");
		// The 5 bet pays 10 on the first card, so the wallet goes from 15$ to 25$ and the balance
		// to +5$.
		Assert.Equal("+10$", gc.m_WinValueLbl.text);
		Assert.Equal("+5$", gc.m_BalanceValueLbl.text);
		Assert.Equal("25$", gc.m_WalletValueLbl.text);
		EngineHost.Run(4f);
		Assert.Equal(25, m_Table.barChips().Sum());

		// the rake's own clean-up of the board chips takes 10 s of real time
		runUntil(() => gc.m_LevelFill.fillAmount == 1, 120);
		// Up to 700 steps with 20 ms sleeps give about 14 s of real time, enough for the 10 s
		// clean-up, and the loop stops as soon as level 2 shows.
		for (int i = 0; i < 700 && gc.m_LevelValueLbl.text != "2"; i++)
		{
			EngineHost.Step();
			Thread.Sleep(20);
		}
		Assert.Equal("2", gc.m_LevelValueLbl.text);
		// The new level starts with the full 32-card deck, an empty board and the wallet
		// unchanged.
		Assert.Equal(32, m_Table.m_Dealer.roundStartingSlot.cardList.Count);
		Assert.Empty(m_Table.boardChips());
		Assert.Equal("25$", gc.m_WalletValueLbl.text);
	}

	[Theory]
	[InlineData(3, "+30$")]
	[InlineData(5, "+40$")]
	[InlineData(7, "+100$")]
	public void TheMultiplierGrowsWithTheRound(int round, string win)
	{
		startGame();
		m_Table.run("drag 10 to H7");
		// One fewer club than the round number goes first, so H7 is the round-th card drawn: for
		// round 3 that is C7, C8, H7, and a 10 bet pays 3× there, 4× in round 5 and 10× in round
		// 7.
		arrangeDeck(new[] { "C7", "C8", "C9", "C10", "C11", "C12" }.Take(round - 1).Append("H7").ToArray());
		m_Table.run("click closeRound");
		drawUntil("H7");
		Assert.Equal(win, gc.m_WinValueLbl.text);
	}

	[Fact]
	public void ChipsOverSeveralCardsPaySharesAndAnUncoveredCardNothing()
	{
		startGame();
		m_Table.run("drag 10 to H8+H9");
		m_Table.run("drag 5 to C7+C8+S7+S8");
		arrangeDeck("D10", "H8", "C7");
		m_Table.run("click closeRound");

		drawUntil("D10");
		// No chip covers D10, so the win is +0$ and the balance shows the full 15$ stake.
		Assert.Equal("+0$", gc.m_WinValueLbl.text);
		Assert.Equal("-15$", gc.m_BalanceValueLbl.text);
		Assert.Equal("5$", gc.m_WalletValueLbl.text);

		drawUntil("H8");
		// The 10 chip lies on two cards, a 5 share on H8, paid 2× in the second draw.
		Assert.Equal("+10$", gc.m_WinValueLbl.text);
		Assert.Equal("15$", gc.m_WalletValueLbl.text);

		drawUntil("C7");
		// The 5 chip covers four cards, a 1.25 share, paid 3× in the third draw: 3.75 on top of
		// the 10 gives +13.75$, the wallet 15 + 3.75 = 18.75$ and the balance -15 + 13.75 =
		// -1.25$.
		Assert.Equal("+13.75$", gc.m_WinValueLbl.text);
		Assert.Equal("-1.25$", gc.m_BalanceValueLbl.text);
		Assert.Equal("18.75$", gc.m_WalletValueLbl.text);
	}
}
