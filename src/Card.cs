using UnityEngine;

/// <summary>
/// Смысла в этом классе не имеет
/// </summary>
public class Card : MonoBehaviour
{
    /// <summary>
    /// Value and colour are set in the Inspector and are read-only at runtime.
    /// </summary>
    [SerializeField]
    private ECardValue      m_Value;

    [SerializeField]
    private ECardColor      m_Color = ECardColor.CLUBS;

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

    // Use this for initialization
    void Start()
    {
    }

}
