/*
 * Restarts the program on one save folder to check what is carried between starts: the first free
 * chips, the sound setting, the bar chips saved on pause or on archiving, and the player's pick of
 * the bonus card in round seven. newTable resets the engine and builds a new table but keeps
 * m_Folder, so each later start reads what the first one wrote.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedProgressTests3D : Table3DFixture
{
	[Fact]
	public void TheFirstChipsComeOnceAndALaterStartOpensTheBuyPanel()
	{
		startGame();
		// The first start writes its progress file and hands out 5, 5 and 10.
		Assert.True(File.Exists(Path.Combine(m_Folder, "_releaseBuild.dt")));
		Assert.Equal(new[] { 5, 5, 10 }, m_Table.barChips());

		newTable();
		// The later start knows the free chips are taken, so its bar is empty and the buy panel
		// opens.
		Assert.True(gc.gameProgress.firstJettonsGet);
		startGame("oldStyle");
		Assert.Empty(m_Table.barChips());
		Assert.True(gc.getChipsPanel.activeSelf);
	}

	[Fact]
	public void PausingSavesTheBarChipsAndTheSoundForTheNextStart()
	{
		startGame();
		m_Table.run("dclick 10");
		EngineHost.Run(1.5f);
		m_Table.run("click flipVisual");
		m_Table.run("click audio");
		m_Table.run("click menuClose");
		// Pausing and resuming write the split bar and the muted sound, which the next start reads
		// back.
		m_Table.run("pause");
		m_Table.run("resume");

		newTable();
		Assert.False(gc.gameProgress.audioIsOn);
		startGame();
		Assert.Equal(new[] { 5, 5, 5, 5 }, m_Table.barChips());
		Assert.Equal("20$", gc.m_WalletValueLbl.text);
		Assert.False(gc.backgroundAudio.isPlaying);
	}

	[Fact]
	public void ArchivingSavesTheBarChips()
	{
		startGame();
		m_Table.run("drag 5 to H7");
		// Archiving keeps only the bar: the 5 bet on H7 is lost, so the next start has 5 and 10,
		// 15$.
		m_Table.run("click archiveJettons");

		newTable();
		startGame();
		Assert.Equal(new[] { 5, 10 }, m_Table.barChips());
		Assert.Equal("15$", gc.m_WalletValueLbl.text);
	}

	[Fact]
	public void InRoundSevenThePlayerPicksTheBonusCard()
	{
		startGame();
		m_Table.run("drag 10 to H7");
		arrangeDeck("C7", "C8", "C9", "C10", "C11", "C12", "CK", "DA", "H7");
		m_Table.run("click closeRound");
		// The draw halts for the bonus choice with CK and H7 in the slots below and nothing won
		// yet.
		runUntil(() => gc.m_FinalCardSelectionBackground.gameObject.activeSelf, 120);
		EngineHost.Run(2f);
		Assert.Equal(new[] { "CK", "H7" }, gc.m_FinalSlotsBelow.SelectMany(s => s.cardList).Select(c => Table.cardName(c.cardColor, c.cardValue)).OrderBy(n => n));
		Assert.Equal("+0$", gc.m_WinValueLbl.text);

		m_Table.run("pick H7");
		// Picking H7 makes it the drawn card and pays 10× the 10 bet; CK goes back to the dealer's
		// starting slot, and a later pick is ignored.
		Assert.Equal("H7", lastCard());
		// H7 lies in the board's bottom left quarter: the card is shown over the bottom right one
		Assert.Equal(0.4f, gc.m_TargetSlot.transform.position.z, 3);
		EngineHost.Run(2f);
		Assert.Equal("+100$", gc.m_WinValueLbl.text);
		Assert.Contains(m_Table.m_Dealer.roundStartingSlot.cardList, c => c.cardColor == ECardColor.CLUBS && c.cardValue == ECardValue._KING);
		Assert.False(gc.m_FinalCardSelectionBackground.gameObject.activeSelf);
		m_Table.run("pick CK");
		Assert.Equal("H7", lastCard());
	}
}
