using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A table as the example builds it, with its own save folder and a fixed random seed.
/// </summary>
public abstract class TableFixture : IDisposable
{
	protected string m_Folder = Path.Combine(Path.GetTempPath(), "table-tests-" + Guid.NewGuid().ToString("N"));

	protected abstract object controller { get; }

	protected TableFixture()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", m_Folder);
		UnityEngine.Random.InitState(7);
	}

	/// <summary>
	/// Puts these cards first in the game's deck, in this order.
	/// </summary>
	protected void arrangeDeck(params string[] cards)
	{
		List<CardInner> deck = (List<CardInner>)Table.get(controller, "m_ReadyCards");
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
		return Table.lastCard(controller);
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
		EngineHost.Run(2.5f);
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

/// <summary>
/// The 3D table.
/// </summary>
public class Table3DFixture : TableFixture
{
	protected Table3D m_Table;

	protected GameController3D gc { get { return m_Table.m_Controller; } }
	protected override object controller { get { return gc; } }

	public Table3DFixture()
	{
		newTable();
	}

	/// <summary>
	/// A new start of the program on the same save folder.
	/// </summary>
	protected void newTable()
	{
		EngineHost.Reset();
		typeof(Purchaser).GetField("sm_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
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
}

/// <summary>
/// The 2D table, with envelope cards or with 3D cards.
/// </summary>
public class Table2DFixture : TableFixture
{
	protected Table2D m_Table;

	protected GameController gc { get { return m_Table.m_Controller; } }
	protected override object controller { get { return gc; } }

	protected void newTable(bool cards3D)
	{
		EngineHost.Reset();
		m_Table = new Table2D(cards3D);
		EngineHost.Step();
	}

	/// <summary>
	/// Buys the first offer's chips, closes the buy panel and waits until the chips lie in the bar.
	/// </summary>
	protected void buyAndStart()
	{
		m_Table.run("click offer1");
		m_Table.run("click back");
		EngineHost.Run(2.5f);
	}
}
