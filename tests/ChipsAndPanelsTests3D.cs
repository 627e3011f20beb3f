/*
 * Checks chip handling and the side panels on a 3D table that is already running when each test
 * begins. It covers splitting bar chips, lifting a chip off the board, the buy panel with its
 * failing and paid purchases, the ad offer and the style menu. Each test drives the table through
 * m_Table.run commands and then advances game time with EngineHost.Run, because chip moves and
 * panel changes settle over animation time before the asserts can see them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ChipsAndPanelsTests3D : Table3DFixture
{
	/// <summary>
	/// The base constructor has already built a fresh table in its own save folder, so startGame
	/// here picks the poker style and leaves the starting chips 5, 5 and 10 in the bar.
	/// </summary>
	public ChipsAndPanelsTests3D()
	{
		startGame();
	}

	[Fact]
	public void ADoubleClickSplitsABarChipAndTooManySmallChipsMerge()
	{
		m_Table.run("dclick 10");
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { 5, 5, 5, 5 }, m_Table.barChips());

		// Each pass splits a 5, yet after three splits the bar holds five 1s and three 5s, still
		// 20$, rather than fifteen 1s and a 5, so the surplus small chips are merged back.
		for (int i = 0; i < 3; i++)
		{
			m_Table.run("dclick 5");
			EngineHost.Run(1.5f);
		}
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 5, 5, 5 }, m_Table.barChips());
		Assert.Equal("20$", gc.m_WalletValueLbl.text);

		// The smallest chip does not split, so the bar keeps the same eight chips.
		m_Table.run("dclick 1");
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 5, 5, 5 }, m_Table.barChips());
	}

	[Fact]
	public void AChipLiftedOffACardGoesBackToTheWallet()
	{
		// Both chips share the split H7+H8, so the wallet drops from 20$ to 5$, and the 5 chip
		// carries a card highlight and the two-card clip.
		m_Table.run("drag 5 to H7+H8");
		m_Table.run("drag 10 to H7+H8");
		EngineHost.Run(0.5f);
		Assert.Equal("5$", gc.m_WalletValueLbl.text);
		Jetton3D chip = gc.m_JettonAnchors.Select(a => a.GetComponent<CatchAnchor>()).SelectMany(a => a.jettonsOnAnchor).First(j => j.value == 5);
		Assert.NotNull(chip.cardsHightlight);
		Assert.Equal("JettonOn2CardsClip", chip.GetComponent<AudioSource>().clip.name);

		// Only the 10 stays bet, so the wallet comes back to 10$, the balance shows -10$ and the
		// lifted chip's highlight is cleared.
		m_Table.run("drag 5 from H7+H8 to bar");
		EngineHost.Run(0.5f);
		Assert.Equal("10$", gc.m_WalletValueLbl.text);
		Assert.Equal("-10$", gc.m_BalanceValueLbl.text);
		Assert.Null(chip.cardsHightlight);
		Assert.Equal(new[] { "10 on H7+H8" }, m_Table.boardChips());
		// The height of the one chip left is compared to three decimals, since positions are
		// floats.
		Assert.Equal(0.05f, gc.m_JettonAnchors.Select(a => a.GetComponent<CatchAnchor>()).SelectMany(a => a.jettonsOnAnchor).Single().transform.position.y, 3);
	}

	[Fact]
	public void TheBuyPanelStopsTheCountdownAndShufflesTheDeck()
	{
		// Opening the buy panel freezes the round countdown, so the fill is unchanged after 5 s.
		m_Table.run("click getChips");
		float fill = gc.m_CloseRoundFill.fillAmount;
		EngineHost.Run(5f);
		Assert.True(gc.getChipsPanel.activeSelf);
		Assert.Equal(fill, gc.m_CloseRoundFill.fillAmount);

		// Shuffling from the panel gathers the cards so that the dealer's starting slot and the
		// target slot hold all 32 between them.
		m_Table.run("click shuffle");
		EngineHost.Run(12f);
		Assert.Equal(32, m_Table.m_Dealer.roundStartingSlot.cardList.Count + gc.m_TargetSlot.cardList.Count);

		// Closing the panel lets the countdown resume, so the fill falls below its frozen value.
		m_Table.run("click back");
		EngineHost.Run(2f);
		Assert.False(gc.getChipsPanel.activeSelf);
		Assert.True(gc.m_CloseRoundFill.fillAmount < fill);
	}

	[Fact]
	public void AnUnpaidPurchaseShowsTheErrorAndAPaidOneBringsTheChips()
	{
		// StandInStore.paid starts false in each test because Dispose sets it back, so the first
		// purchase of offer2 fails with PaymentDeclined and the wallet stays at 20$.
		m_Table.run("click getChips");
		m_Table.run("click offer2");
		Assert.Equal("ERROR: Purchase failed: PaymentDeclined", gc.m_IAPErrorLbl.text);
		Assert.True(gc.m_IAPErrorPanel.gameObject.activeSelf);
		m_Table.run("click errorClose");
		Assert.False(gc.m_IAPErrorPanel.gameObject.activeSelf);
		Assert.Equal("20$", gc.m_WalletValueLbl.text);

		// Once paid, offer2 adds 44$: 20$ becomes 64$, laid out as 4×1 + 3×5 + 2×10 + 25 = 64.
		StandInStore.paid = true;
		m_Table.run("click offer2");
		EngineHost.Run(4f);
		Assert.Equal("64$", gc.m_WalletValueLbl.text);
		Assert.Equal(new[] { 1, 1, 1, 1, 5, 5, 5, 10, 10, 25 }, m_Table.barChips());
	}

	[Fact]
	public void AWatchedAdBringsChipsAndTheOffersComeBackAfterIt()
	{
		m_Table.run("click getChips");
		// The ad button is invoked straight through onClick; it credits 10$ at once (20$ to 30$)
		// and disables the offers.
		m_Table.button("adsOffer").onClick.Invoke();
		Assert.False(m_Table.button("offer1").interactable);
		Assert.Equal("30$", gc.m_WalletValueLbl.text);
		// The ad button is usable again after one step, but offer1 stays disabled until another
		// 0.3 s of game time has passed.
		EngineHost.Step();
		Assert.True(m_Table.button("adsOffer").interactable);
		Assert.False(m_Table.button("offer1").interactable);
		EngineHost.Run(0.3f);
		Assert.True(m_Table.button("offer1").interactable);
		// After 4 s the new 30$ lies in the bar as 5 + 5 + 10 + 10.
		EngineHost.Run(4f);
		Assert.Equal(new[] { 5, 5, 10, 10 }, m_Table.barChips());
	}

	[Fact]
	public void TheStyleMenuPausesSwitchesStyleAndSound()
	{
		m_Table.run("click getChips");
		m_Table.run("click shuffle");
		m_Table.run("click back");
		EngineHost.Run(1f);
		// Opening the style menu pauses progress and shows the info button.
		m_Table.run("click flipVisual");
		Assert.True(gc.gameProgressPaused);
		Assert.True(m_Table.button("info").gameObject.activeSelf);

		// Info toggles a tutorial view that hides the style buttons; a second click brings them
		// back.
		m_Table.run("click info");
		Assert.False(m_Table.button("oldStyle").gameObject.activeSelf);
		Assert.True(gc.m_UILayer.m_TutorialAboveLbl.gameObject.activeSelf);
		m_Table.run("click info");
		Assert.True(m_Table.button("oldStyle").gameObject.activeSelf);

		Assert.True(gc.backgroundAudio.isPlaying);
		m_Table.run("click audio");
		Assert.False(gc.gameProgress.audioIsOn);
		Assert.False(gc.backgroundAudio.isPlaying);

		// Choosing the old style leaves the menu and the pause, and swaps the poker table and
		// cards for the old-style ones, down to the card textures.
		m_Table.run("click oldStyle");
		Assert.False(gc.gameProgressPaused);
		Assert.False(gc.m_UILayer.gameObject.activeSelf);
		Assert.True(gc.m_OldStyleTable.activeSelf);
		Assert.False(gc.m_PokerTable.activeSelf);
		Assert.True(m_Table.m_OldStyleCards[0].gameObject.activeSelf);
		Assert.False(m_Table.m_PokerCards[0].gameObject.activeSelf);
		Card3D card = Object.FindObjectOfType<Card3D>();
		Assert.StartsWith("Old", card.cardTexture.name);

		m_Table.run("click flipVisual");
		m_Table.run("click menuClose");
		Assert.False(gc.gameProgressPaused);
	}

	[Fact]
	public void ClearingChipsWaitsForTheEndOfTheGame()
	{
		m_Table.run("drag 5 to H7");
		// While the game is on, clearing does not take the bet off H7: after 3 s the chip still
		// lies there and at least one chip is not yet down.
		m_Table.run("click clearJettons");
		EngineHost.Run(3f);
		Assert.Equal(new[] { "5 on H7" }, m_Table.boardChips());
		Assert.NotNull(Object.FindObjectsOfType<Jetton3D>().FirstOrDefault(j => !j.jettonIsDown));
	}
}
