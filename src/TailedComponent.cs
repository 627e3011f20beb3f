/*
 * Draws one frame of a tiled texture as a grid of child SpriteRenderers. Start walks each
 * TailedAtlasData, loads the atlas sprites from Resources and builds lookups of tiles, texture
 * size and tile size for each animation ID; m_MappingType decides whether sprites or indexes into
 * the atlas array are stored. showFrame caches the current ID and calls showSprite, which resizes
 * the child pool to the tile grid, assigns tiles in order and centres the grid on this transform.
 * Start has to run before showFrame, because every lookup comes from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TailedComponent : MonoBehaviour {

    /// <summary>
    /// World-unit shift for each tile step from the middle tile; with 0.01 and 5 columns the
    /// offsets are 0.02, 0.01, 0, -0.01 and -0.02.
    /// </summary>
    public float m_HorizontalOffset = 0.01f;
    public float m_VerticalOffset = 0.01f;

    // private
    private Dictionary<int, List<Sprite>> m_Id2Sprites = new Dictionary<int, List<Sprite>>();
    /// <summary>
    /// Only AS_INDEX fills m_Id2Indexes and m_Id2Tails, and only AS_SPRITE fills m_Id2Sprites; the
    /// size and tile-size maps are filled in both modes, all keyed by animation ID.
    /// </summary>
    private Dictionary<int, List<int>> m_Id2Indexes = new Dictionary<int, List<int>>();
    private Dictionary<int, Vector2> m_Id2Size = new Dictionary<int, Vector2>();
    private Dictionary<int, int> m_Id2TailSize = new Dictionary<int, int>();
    /// <summary>
    /// Pooled tile GameObjects reused across frames; entry h * width + w is the tile in row h,
    /// column w.
    /// </summary>
    private List<GameObject> m_SpriteRenderers = new List<GameObject>();

    /// <summary>
    /// -1 means nothing has been shown yet, so the first showFrame with a real ID always draws.
    /// </summary>
    private int m_ShownFrameId = -1;
    private Dictionary<int, Sprite[]> m_Id2Tails = new Dictionary<int, Sprite[]>();

    // public
    public List<TailedAtlasData> m_TailedData;
    public EMappingType m_MappingType;

    // Use this for initialization
    void Start () {
        // Only a missing list is caught; a null entry in the list would throw when its atlas name
        // is read.
        if (m_TailedData == null)
        {
            Debug.LogError("ERROR: No TailedAtlas connected!!");
            return;
        }

        Debug.Log("--------------- <PROCESSING TAILED ATLASES> ---------------------");
        foreach (TailedAtlasData data in m_TailedData)
        {
            Debug.Log("Processing atlas '" + data.tailedTextureAtlas.name + "'");
            if (m_MappingType == EMappingType.AS_SPRITE)
            {
                // Loads every Sprite at the Resources path equal to the atlas texture name, so the
                // atlas must sit under a Resources folder at that path; the stored tile indexes
                // point into this array.
                Sprite[] tails = Resources.LoadAll<Sprite>(data.tailedTextureAtlas.name);
                if (tails.Length == 0)
                {
                    Debug.LogError("ERROR: No tail-sprites loaded!! Maybe, wrong connection to tailed atlas data.");
                    // Returning here ends Start entirely, so atlases after this one are not
                    // processed either.
                    return;
                }
                for (int i = 0; i < data.animationIndexes.Length; i++)
                {
                    List<Sprite> tailsToShow = new List<Sprite>();
                    for (int j = 0; j < data.maxIndexesCount; j++)
                    {
                        // Row-major address: row i = 2 with stride 4 reads slots 8 to 11.
                        int keyAdr = i * data.maxIndexesCount + j;
                        // Skips the -1 padding of shorter rows.
                        if (data.textureName2TailIndexes_values[keyAdr] > -1)
                        {
                            tailsToShow.Add(tails[data.textureName2TailIndexes_values[keyAdr]]);
                        }
                    }

                    int animationID = data.animationIndexes[i];
                    // The first atlas or row that claims an ID keeps it; later duplicates are
                    // logged and dropped, and their sizes are not recorded.
                    if (m_Id2Sprites.ContainsKey(animationID))
                    {
                        Debug.LogError("Sprite animationID duplication -> animationID = " + animationID + " DO NOT USE IT IN ANIMATION!");
                    }
                    else
                    {
                        m_Id2Sprites.Add(animationID, tailsToShow);
                        m_Id2Size.Add(animationID, data.getTextureSize(i));
                        m_Id2TailSize.Add(animationID, data.tailSize);
                    }
                }
            }
            else if (m_MappingType == EMappingType.AS_INDEX)
            {
                // In index mode each animation ID keeps its own atlas's sprites for its indexes.
                Sprite[] tails = Resources.LoadAll<Sprite>(data.tailedTextureAtlas.name);
                if (tails.Length == 0)
                {
                    Debug.LogError("ERROR: No tail-sprites loaded!! Maybe, wrong connection to tailed atlas data.");
                    return;
                }
                for (int i = 0; i < data.animationIndexes.Length; i++)
                {
                    List<int> tailsToShow = new List<int>();
                    for (int j = 0; j < data.maxIndexesCount; j++)
                    {
                        int keyAdr = i * data.maxIndexesCount + j;
                        if (data.textureName2TailIndexes_values[keyAdr] > -1)
                        {
                            tailsToShow.Add(data.textureName2TailIndexes_values[keyAdr]);
                        }
                    }

                    int animationID = data.animationIndexes[i];
                    if (m_Id2Indexes.ContainsKey(animationID))
                    {
                        Debug.LogError("Sprite animationID duplication -> animationID = " + animationID + " DO NOT USE IT IN ANIMATION!");
                    }
                    else
                    {
                        m_Id2Indexes.Add(animationID, tailsToShow);
                        m_Id2Tails.Add(animationID, tails);
                        m_Id2Size.Add(animationID, data.getTextureSize(i));
                        m_Id2TailSize.Add(animationID, data.tailSize);
                    }
                }
            }
        }
        Debug.Log("------------------------- <END> ---------------------------------");
    }
	
	// Update is called once per frame
	void Update () {
	
	}



    /***********************************/
    // PUBLIC
    /***********************************/
    public void showFrame(int frameId)
    {
        // Redraws only when the ID changes; an ID that Start did not register throws
        // KeyNotFoundException in showSprite.
        if(m_ShownFrameId != frameId)
        {
            m_ShownFrameId = frameId;
            showSprite();
        }
    }


    /***********************************/
    // PRIVATE
    /***********************************/
    private void showSprite()
    {
        Vector2 size = m_Id2Size[m_ShownFrameId];
        int tailSize = m_Id2TailSize[m_ShownFrameId];
        // Ceiling division by hand: width 300 with tile size 128 gives 2, and since 256 < 300 it
        // becomes 3. The cast applies to size.x before the division.
        int numberOfTailsInWidth = (int) size.x / tailSize;
        if (numberOfTailsInWidth * tailSize < size.x)
        {
            numberOfTailsInWidth++;
        }
        int numberOfTailsInHeight = (int) size.y / tailSize;
        if (numberOfTailsInHeight * tailSize < size.y)
        {
            numberOfTailsInHeight++;
        }


        // initializace GO objektu na renderovani na obrazovce
        if (m_SpriteRenderers.Count < numberOfTailsInWidth * numberOfTailsInHeight)
        {
            // The pool only grows by the missing count, so existing tiles keep their sprites until
            // they are reassigned below.
            int numberOfTailsToAdd = (numberOfTailsInWidth * numberOfTailsInHeight) - m_SpriteRenderers.Count;

            for (int i = 0; i < numberOfTailsToAdd; i++)
            {
                GameObject go = new GameObject();
                go.transform.name = "Tail_" + i;
                go.AddComponent<SpriteRenderer>();
                m_SpriteRenderers.Add(go);
                go.transform.parent = gameObject.transform;
            }
        }
        else
        {
            // Extra entries are dropped from the list and their GameObjects destroyed.
            while (m_SpriteRenderers.Count > numberOfTailsInWidth * numberOfTailsInHeight)
            {
                // Unity's Destroy takes effect at the end of the frame, but the list entry is
                // removed at once so the count stays right.
                Destroy(m_SpriteRenderers[m_SpriteRenderers.Count - 1]);
                m_SpriteRenderers.RemoveAt(m_SpriteRenderers.Count - 1);
            }
        }

        if(m_MappingType == EMappingType.AS_SPRITE)
        {
            List<Sprite> tailsToShow = m_Id2Sprites[m_ShownFrameId];
            // With fewer tiles than grid cells, the method logs and returns before positioning,
            // leaving the already resized pool showing its previous sprites; tiles beyond the cell
            // count are ignored.
            if (tailsToShow.Count < numberOfTailsInWidth * numberOfTailsInHeight)
            {
                Debug.LogError("Nesedi pocet spritu na spocitany pocet tailu pro texturu!");
                return;
            }

            for (int i = 0; i < m_SpriteRenderers.Count; i++)
            {
                SpriteRenderer rend = m_SpriteRenderers[i].GetComponent<SpriteRenderer>();
                rend.sprite = tailsToShow[i];

            }
        }
        else if(m_MappingType == EMappingType.AS_INDEX)
        {
            List<int> tailsToShow = m_Id2Indexes[m_ShownFrameId];
            if (tailsToShow.Count < numberOfTailsInWidth * numberOfTailsInHeight)
            {
                Debug.LogError("Nesedi pocet spritu na spocitany pocet tailu pro texturu!");
                return;
            }

            for (int i = 0; i < m_SpriteRenderers.Count; i++)
            {
                SpriteRenderer rend = m_SpriteRenderers[i].GetComponent<SpriteRenderer>();
                // Looks up the sprite in the array of the atlas this ID came from.
                rend.sprite = m_Id2Tails[m_ShownFrameId][tailsToShow[i]];

            }
        }

        // The grid is anchored on the texture size, not on tiles times tailSize, so rounding up
        // makes it overhang to the right and top: 3 tiles of 128 over a width of 300 end 84 units
        // past the right edge.
        float left = transform.position.x - size.x / 2;
        float bottom = transform.position.y - size.y / 2;

        // For odd counts this is the true middle tile. Example: 3 tiles gives middle 1 and offsets
        // 1, 0 and -1 steps.
        int middleHorizonatalIndex = numberOfTailsInWidth / 2;
        int middleVerticalIndex = numberOfTailsInHeight / 2;


        // rozmisteni tailu na obrazovce
        for (int h = 0; h < numberOfTailsInHeight; h++)
        {
            // Rows below the middle get a positive shift and rows above it a negative one; with 4
            // rows the middle is 2 and the steps are 2, 1, 0 and -1.
            float verticalOffsetAmount = (middleVerticalIndex - h) * m_VerticalOffset;
            for (int w = 0; w < numberOfTailsInWidth; w++)
            {
                float horizontalOffsetAmount = (middleHorizonatalIndex - w) * m_HorizontalOffset;
                // Tile centre: half a tile in from the left edge, plus w whole tiles, plus the
                // offset.
                float posX = left + tailSize / 2f + w * tailSize + horizontalOffsetAmount;
                float posY = bottom + tailSize / 2f + h * tailSize + verticalOffsetAmount;

                

                // h = 0 is the bottom row, so tile lists are ordered from the bottom-left, row by
                // row.
                GameObject go = m_SpriteRenderers[h * numberOfTailsInWidth + w];
                // World position with z fixed at 0, whatever this object's own z is.
                go.transform.position = new Vector3(posX, posY, 0);

            }
        }
    }
}
