/*
 * Keeps its own transform centred over a set of scene objects and stacks chips on that spot. Each
 * FixedUpdate compares the objects' current positions with the ones cached at the last recentring.
 * When the count or any position differs, it recomputes the centre: the object itself for one, the
 * midpoint for two, the bounding-box middle for four. It uses the x-z plane in 3D scenes and x-y
 * otherwise. Other code reads the objects and chips through properties and calls
 * correctJettonsOnAnchor to re-space the chips.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatchAnchor : MonoBehaviour
{
    #region PublicVariables
    /// <summary>
    /// Objects to centre on. Zero leaves the anchor where it is. Two and four get their own
    /// handling, and any other count uses the first object's position.
    /// </summary>
    public List<GameObject> m_ObjectsToCenter = new List<GameObject>();

    [Tooltip("Pokud se jedna o 3D scenu, pocitam krapet jinak")]
    public bool m_Is3DScene = false;
    #endregion

    #region PrivateVariables
    /// <summary>
    /// Positions captured at the last recentring, in the same order as m_ObjectsToCenter. Comparing
    /// against them is how a move is detected.
    /// </summary>
    private List<Vector3> m_AnchorObjectsPositions = new List<Vector3>();
    /// <summary>
    /// The setter stores the given list itself, so later changes the caller makes to that list are
    /// seen here.
    /// </summary>
    private List<Jetton3D> m_JettonsOnAnchor = new List<Jetton3D>();
    #endregion

    #region PublicProperties
    public Vector3 position
    {
        get
        {
            return this.transform.position;
        }
    }

    public int cardsBelowCount
    {
        get
        {
            return m_ObjectsToCenter.Count;
        }
    }

    /// <summary>
    /// Reads element zero, so at least one object must be assigned. When that object is inactive,
    /// each entry is mapped into a new list of its CardOnBoard's pokerVariant object. Otherwise the
    /// stored list itself is returned.
    /// </summary>
    public List<GameObject> cardsBelow
    {
        get
        {
            //pokud jsou karty nektivni pak je to ta 3D varianta.
            if (!m_ObjectsToCenter[0].activeSelf)
            {
                List<GameObject> pokerVariants = new List<GameObject>();
                foreach (GameObject cardObject in m_ObjectsToCenter)
                {
                    CardOnBoard cardOnBoard = cardObject.GetComponent<CardOnBoard>();
                    pokerVariants.Add(cardOnBoard.pokerVariant.gameObject);
                }

                return pokerVariants;
            }
            return m_ObjectsToCenter;
        }
    }

    public List<Jetton3D> jettonsOnAnchor
    {
        get
        {
            return m_JettonsOnAnchor;
        }
        set
        {
            m_JettonsOnAnchor = value;
        }
    }

    /// <summary>
    /// True only for exactly two objects whose z (3D) or y (2D) values differ by less than 0.1. For
    /// example, y values 1.00 and 1.05 give true, while 1.0 and 1.2 give false.
    /// </summary>
    public bool horizontal2Cards
    {
        get
        {
            if (m_ObjectsToCenter.Count != 2)
            {
                return false;
            }

            if (m_Is3DScene)
            {
                if (Mathf.Abs(m_ObjectsToCenter[0].transform.position.z - m_ObjectsToCenter[1].transform.position.z) < 0.1f)
                {
                    return true;
                }

            }
            else
            {
                if (Mathf.Abs(m_ObjectsToCenter[0].transform.position.y - m_ObjectsToCenter[1].transform.position.y) < 0.1f)
                {
                    return true;
                }
            }
            
            return false;
        }
    }
    #endregion

    #region UnityMethods
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Recentring runs only when someAnchorPositionChanged reports a difference, so a still set of
    /// objects costs only the comparison.
    /// </summary>
    void FixedUpdate()
    {
        if (someAnchorPositionChanged())
        {
            calculateMyCenterPosition();
        }
    }
    #endregion

    #region InternMethods
    /// <summary>
    /// Stacks the chips by list order and keeps each x and z. Chip i goes to height 0.05 + i *
    /// GameController3D.sm_JettonThickness, so with a thickness of 0.02, chip 2 sits at 0.09.
    /// </summary>
    public void correctJettonsOnAnchor()
    {
        for (int i = 0; i < m_JettonsOnAnchor.Count; i++)
        {
            m_JettonsOnAnchor[i].transform.position = new Vector3(m_JettonsOnAnchor[i].transform.position.x, 
                                                            0.05f + i * GameController3D.sm_JettonThickness, 
                                                            m_JettonsOnAnchor[i].transform.position.z 
                                                            );
        }
    }

    private void calculateMyCenterPosition()
    {
        if (m_ObjectsToCenter.Count == 0)
        {
            return;
        }
        // The first object is also the result for a single object or for counts other than two and
        // four. The cache is rebuilt on every call.
        Vector3 centerPosition = m_ObjectsToCenter[0].transform.position;
        m_AnchorObjectsPositions.Clear();
        m_AnchorObjectsPositions.Add(m_ObjectsToCenter[0].transform.position);

        //pokud chci treba stredovat do kartickove pozice, potrebuju pocitat prumer mezi 2 pozicema
        if (m_ObjectsToCenter.Count == 2)
        {
            // Averages x and z but copies y from the first object. For example, (0,1,0) and
            // (2,1,4) give (1,1,2).
            if (m_Is3DScene)
            {
                centerPosition = new Vector3(   (centerPosition.x + m_ObjectsToCenter[1].transform.position.x) / 2.0f,
                                                m_ObjectsToCenter[0].transform.position.y,
                                                (centerPosition.z + m_ObjectsToCenter[1].transform.position.z) / 2
                                               );
                m_AnchorObjectsPositions.Add(m_ObjectsToCenter[1].transform.position);
            }
            else
            {
                // The Vector2 converts to a Vector3 with z = 0, so (0,0) and (2,4) place the
                // anchor at (1,2,0).
                centerPosition = new Vector2(   (centerPosition.x + m_ObjectsToCenter[1].transform.position.x) / 2.0f,
                                                (centerPosition.y + m_ObjectsToCenter[1].transform.position.y) / 2.0f  
                                             );
                m_AnchorObjectsPositions.Add(m_ObjectsToCenter[1].transform.position);
            }
                        
        }
        else if (m_ObjectsToCenter.Count == 4)
        {
            // Takes the middle of the bounding box, not the average: x values 0, 0, 1, 4 give 2.
            // Only the first position is cached here, so the count check differs and recentring
            // repeats on every FixedUpdate.
            if (m_Is3DScene)
            {
                float maxX = m_ObjectsToCenter[0].transform.position.x;
                float minX = m_ObjectsToCenter[0].transform.position.x;
                float maxZ = m_ObjectsToCenter[0].transform.position.z;
                float minZ = m_ObjectsToCenter[0].transform.position.z;

                for (int i = 1; i < m_ObjectsToCenter.Count; i++)
                {
                    if (m_ObjectsToCenter[i].transform.position.x > maxX)
                    {
                        maxX = m_ObjectsToCenter[i].transform.position.x;
                    }
                    if (m_ObjectsToCenter[i].transform.position.x < minX)
                    {
                        minX = m_ObjectsToCenter[i].transform.position.x;
                    }
                    if (m_ObjectsToCenter[i].transform.position.z > maxZ)
                    {
                        maxZ = m_ObjectsToCenter[i].transform.position.z;
                    }
                    if (m_ObjectsToCenter[i].transform.position.z < minZ)
                    {
                        minZ = m_ObjectsToCenter[i].transform.position.z;
                    }

                }
                centerPosition = new Vector3(   minX + ((maxX - minX) / 2.0f),
                                            m_ObjectsToCenter[0].transform.position.y,
                                            minZ + ((maxZ - minZ) / 2.0f)
                                            );
            }
            else
            {
                float maxX = m_ObjectsToCenter[0].transform.position.x;
                float minX = m_ObjectsToCenter[0].transform.position.x;
                float maxY = m_ObjectsToCenter[0].transform.position.y;
                float minY = m_ObjectsToCenter[0].transform.position.y;
                
                for (int i = 1; i < m_ObjectsToCenter.Count; i++)
                {
                    if (m_ObjectsToCenter[i].transform.position.x > maxX)
                    {
                        maxX = m_ObjectsToCenter[i].transform.position.x;
                    }
                    if (m_ObjectsToCenter[i].transform.position.x < minX)
                    {
                        minX = m_ObjectsToCenter[i].transform.position.x;
                    }
                    if (m_ObjectsToCenter[i].transform.position.y > maxY)
                    {
                        maxY = m_ObjectsToCenter[i].transform.position.y;
                    }
                    if (m_ObjectsToCenter[i].transform.position.y < minY)
                    {
                        minY = m_ObjectsToCenter[i].transform.position.y;
                    }

                }
                centerPosition = new Vector2(   minX + ((maxX - minX) / 2.0f),
                                                minY + ((maxY - minY) / 2.0f)                                            
                                             );
            }

        }

        this.transform.position = centerPosition;
    }
    /// <summary>
    /// True when the cache length differs from the object count, which covers the first run. Also
    /// true when PanelLayouting.ApproximatelySamePositions rejects any index-by-index pair; the
    /// check stops at the first mismatch.
    /// </summary>
    private bool someAnchorPositionChanged()
    {
        if (m_AnchorObjectsPositions.Count != m_ObjectsToCenter.Count)
        {
            return true;
        }

        for (int i = 0; i < m_ObjectsToCenter.Count; i++)
        {
            if (!PanelLayouting.ApproximatelySamePositions(m_ObjectsToCenter[i].transform.position, m_AnchorObjectsPositions[i]))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
