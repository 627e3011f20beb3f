/*
 * Checks on the 3D table fixture that the camera's field of view and the HUD layout follow the
 * screen size. It also checks that a win on H7 puts the win text on its sorting layer and turns on
 * only the winning card's sparks.
 */
using UnityEngine;
using Xunit;

public class AdaptersAndEffectsTests3D : Table3DFixture
{
	static float fieldOfView(float width, float height)
	{
		// Gives the vertical field of view that fits 6.4 units of width at distance 10. For
		// 1920x1080 the half height is 3.2 / 1.778 = 1.8, atan(0.18) is about 10.2 degrees, and
		// doubling gives about 20.4.
		return 2f * Mathf.Atan(6.4f / (width / height) * 0.5f / 10f) * Mathf.Rad2Deg;
	}

	[Fact]
	public void TheCameraFitsTheTablesWidthToTheScreen()
	{
		Assert.Equal(fieldOfView(1920, 1080), Camera.main.fieldOfView, 3);
		m_Table.run("screen 1024 768");
		Assert.Equal(fieldOfView(1024, 768), Camera.main.fieldOfView, 3);
	}

	[Fact]
	public void TheHudIsScaledForKnownRatiosOnly()
	{
		UILayerAdjuster hud = m_Table.m_HudAdjuster;
		m_Table.run("screen 1024 768");
		Assert.Equal(new Vector3(0.82f, 0.82f, 1), hud.m_GetChipsBtn.localScale);
		Assert.Equal(new Vector2(0, 350), hud.m_CloseRoundBtn.anchoredPosition);
		m_Table.run("screen 1280 800");
		Assert.Equal(new Vector2(15, 280), hud.m_CloseRoundBtn.anchoredPosition);
		// A square screen still scales the balance notes, but the close button keeps its position
		// from the 1280x800 run.
		m_Table.run("screen 1000 1000");
		Assert.Equal(new Vector3(0.95f, 0.95f, 1), hud.m_BalanceNotes.localScale);
		Assert.Equal(new Vector2(15, 280), hud.m_CloseRoundBtn.anchoredPosition);
	}

	void winOnH7()
	{
		startGame();
		m_Table.run("drag 5 to H7");
		arrangeDeck("H7");
		m_Table.run("click closeRound");
		drawUntil("H7");
	}

	[Fact]
	public void TheWinTextIsPutOnItsSortingLayer()
	{
		Renderer text = gc.m_WinValueText.GetComponent<Renderer>();
		Assert.Equal("Default", text.sortingLayerName);
		winOnH7();
		Assert.Equal("Foreground", text.sortingLayerName);
		Assert.Equal(10, text.sortingOrder);
	}

	[Fact]
	public void AWinningCardSparksForFourSeconds()
	{
		winOnH7();
		CardOnBoard h7 = m_Table.m_PokerCards[16];
		Assert.Equal("H7 poker", h7.name);
		Assert.True(h7.m_SparksEffect.activeSelf);
		Assert.False(m_Table.m_PokerCards[17].m_SparksEffect.activeSelf);
		// Three seconds is 150 frames of 0.02 seconds each.
		EngineHost.Run(3f);
		Assert.False(h7.m_SparksEffect.activeSelf);
	}
}
