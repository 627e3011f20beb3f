/*
 * Shared enums and delegate types for a card game: shuffling direction, card values from 7 to ace,
 * four suits, card rendering type and style, sound events and tile mapping. ECardValue, ECardColor
 * and ESoundType count up from 0, so reordering members changes their int values.
 */
using System;
using UnityEngine;

public enum EShufflingType
{
    HORIZONTAL,
    VERTICAL
}

public enum ECardValue
{
    _7 = 0,
    _8,
    _9,
    _10,
    _11,
    _12,
    _KING,
    _ACE
}

public enum ECardColor
{
    SPADES = 0,
    HEARTS = 1,
    DIAMONDS = 2,
    CLUBS = 3
}

public enum ECardsType
{
    Envelope,
    _3D
}

public enum ECardStyle
{
    POKER_STYLE,
    OLD_STYLE
}



public enum ESoundType
{
    GET_COINS = 0,
    CLOSE_ROUND,
    JETTONS_BUYING,

    INCOMING_CARD_1to2,
    INCOMING_CARD_3to4,
    INCOMING_CARD_5to6,
    INCOMING_CARD_7,

    LOSE,

    WIN_1of1,
    WIN_1of2,
    WIN_1of4,

    UNKNOWN
}

public delegate void ShufflingFinishedDelegate();
public delegate void JettonsBoughtCallback();
public delegate void JettonsBuyingFailedCallback(String reason);
public delegate void JettonIsShownOnPositionCallback(Jetton jetton);
public delegate void Jetton3DIsShownOnPositionCallback(Jetton3D jetton);
public delegate void JettonsClearingFinished();
public delegate void CardBellowShown();



/// <summary>
/// TailedComponent reads this: AS_SPRITE keeps a sprite list per frame ID, and AS_INDEX keeps
/// indexes into the atlas sprite array.
/// </summary>
public enum EMappingType
{
    AS_SPRITE,
    AS_INDEX
}
