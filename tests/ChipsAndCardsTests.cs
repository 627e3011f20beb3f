/*
 * Checks how chip values are split into chips and summed, how card names map to suit and value,
 * and that a card slot follows its reference object. Engine state lives in static lists, so the
 * assembly attribute runs the tests one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChipsAndCardsTests
{
	[Fact]
	public void ChipGenerationBreaksAValueIntoTheLargestChips()
	{
		List<int> everyChip = new List<int> { 1000, 500, 100, 50, 25, 10, 5, 1 };
		// 1691 = 1000+500+100+50+25+10+5+1, so a largest-first split uses each chip once, listed
		// largest first.
		Assert.Equal(everyChip, GameController.GenerateJettonsAccordingToValue(1691));
		Assert.Equal(everyChip, GameController3D.GenerateJettonsAccordingToValue(1691));
		// 24 takes two 10s and leaves 4, which is less than a 5, so four 1s follow.
		Assert.Equal(new List<int> { 10, 10, 1, 1, 1, 1 }, GameController.GenerateJettonsAccordingToValue(24));
		Assert.Empty(GameController.GenerateJettonsAccordingToValue(0));
	}

	[Theory]
	[InlineData(20, new[] { 5, 5, 10 })]
	[InlineData(44, new[] { 1, 1, 1, 1, 5, 10, 25 })]
	[InlineData(100, new[] { 25, 25, 50 })]
	[InlineData(130, new[] { 5, 25, 25, 25, 50 })]
	[InlineData(300, new[] { 50, 50, 100, 100 })]
	public void The3DTableHasFixedChipsForItsOffers(int value, int[] chips)
	{
		// The 3D controller returns these fixed sets smallest first, and both controllers sum them
		// back to the value, for example 4×1+5+10+25 = 44.
		Assert.Equal(chips, GameController3D.GenerateJettonsAccordingToValue(value));
		Assert.Equal(value, GameController3D.OverallJettonsValue(new List<int>(chips)));
		Assert.Equal(value, GameController.OverallJettonsValue(new List<int>(chips)));
	}

	[Theory]
	[InlineData("OldClubs7", ECardColor.CLUBS, ECardValue._7)]
	[InlineData("OldSpades8", ECardColor.SPADES, ECardValue._8)]
	[InlineData("OldHearts9", ECardColor.HEARTS, ECardValue._9)]
	[InlineData("OldDiamonds10", ECardColor.DIAMONDS, ECardValue._10)]
	[InlineData("PokerClubs11", ECardColor.CLUBS, ECardValue._11)]
	[InlineData("PokerSpades12", ECardColor.SPADES, ECardValue._12)]
	[InlineData("PokerHeartsKing", ECardColor.HEARTS, ECardValue._KING)]
	[InlineData("PokerDiamondsAce", ECardColor.DIAMONDS, ECardValue._ACE)]
	public void CardNamesGiveSuitAndValue(string name, ECardColor color, ECardValue value)
	{
		Card3D card = new GameObject("card").AddComponent<Card3D>();
		// Every row differs from the King of Spades in suit, value or both, so any field the
		// conversion leaves unset makes the test fail.
		card.cardValue = ECardValue._KING;
		card.cardColor = ECardColor.SPADES;
		CardDeck.ConvertNameToValue(name, ref card);
		Assert.Equal(color, card.cardColor);
		Assert.Equal(value, card.cardValue);
	}

	[Fact]
	public void ASlotFollowsItsReferenceObjectAtTheOffsetInFrontOfIt()
	{
		// This test has no fixture, so it clears the shared scene itself before building objects.
		EngineHost.Reset();
		Transform followed = new GameObject("Followed").transform;
		followed.position = new Vector3(1, 2, 3);
		CardSlot slot = new GameObject("Slot").AddComponent<CardSlot>();
		Table.set(slot, "m_CatchMyOpponent", followed);
		Table.set(slot, "m_ZOffset", -0.5f);
		// After one frame the slot sits on the followed object, with z = 3 + (-0.5) = 2.5.
		EngineHost.Step();
		Assert.Equal(new Vector3(1, 2, 2.5f), slot.transform.position);
	}
}
