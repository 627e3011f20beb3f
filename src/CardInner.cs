/*
 * Holds a suit and a value, both set by the constructor and only read afterwards.
 */
using UnityEngine;

public class CardInner
{
    private ECardValue      m_Value;
    private ECardColor      m_Color = ECardColor.CLUBS;

    /// <summary>
    /// The CLUBS field default is always replaced here.
    /// </summary>
    public CardInner( ECardColor color, ECardValue value )
    {
        m_Color = color;
        m_Value = value;
    }

    public ECardColor cardColor
    {
        get
        {
            return m_Color;
        }
    }

    public ECardValue cardValue
    {
        get
        {
            return m_Value;
        }
    }
}
