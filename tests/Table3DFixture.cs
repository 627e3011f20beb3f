using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The 3D table as the example builds it, with its own save folder and a fixed random seed.
/// </summary>
public class Table3DFixture : IDisposable
{
	protected Table3D m_Table;
	protected string m_Folder = Path.Combine(Path.GetTempPath(), "table-tests-" + Guid.NewGuid().ToString("N"));

	protected GameController3D gc { get { return m_Table.m_Controller; } }

	public Table3DFixture()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", m_Folder);
		newTable();
	}

	/// <summary>
	/// A new start of the program on the same save folder.
	/// </summary>
	protected void newTable()
	{
		EngineHost.Reset();
		typeof(Purchaser).GetField("sm_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		UnityEngine.Random.InitState(7);
		m_Table = new Table3D();
		EngineHost.Step();
	}

	/// <summary>
	/// Picks a style in the first-run menu and waits until the game runs and the chips lie in the bar.
	/// </summary>
	protected void startGame(string style = "pokerStyle")
	{
		m_Table.run("click " + style);
		EngineHost.Run(3.5f);
	}

	/// <summary>
	/// Puts these cards first in the game's deck, in this order.
	/// </summary>
	protected void arrangeDeck(params string[] cards)
	{
		List<CardInner> deck = (List<CardInner>)Table.get(gc, "m_ReadyCards");
		for (int i = cards.Length - 1; i >= 0; i--)
		{
			CardInner wanted = Table.parseCards(cards[i])[0];
			CardInner card = deck.First(c => c.cardColor == wanted.cardColor && c.cardValue == wanted.cardValue);
			deck.Remove(card);
			deck.Insert(0, card);
		}
	}

	protected string lastCard()
	{
		CardInner card = (CardInner)Table.get(gc, "m_CardOnTop");
		return card == null ? null : Table.cardName(card.cardColor, card.cardValue);
	}

	protected static void runUntil(Func<bool> done, float maxSeconds)
	{
		for (float t = 0; t < maxSeconds && !done(); t += Time.deltaTime)
		{
			EngineHost.Step();
		}
		if (!done())
		{
			throw new TimeoutException("not reached in " + maxSeconds + " s of game time");
		}
	}

	/// <summary>
	/// Runs until the card is drawn and evaluated.
	/// </summary>
	protected void drawUntil(string card)
	{
		runUntil(() => lastCard() == card, 120);
		EngineHost.Run(1.6f);
	}

	public void Dispose()
	{
		StandInStore.paid = false;
		if (Directory.Exists(m_Folder))
		{
			Directory.Delete(m_Folder, true);
		}
	}
}
