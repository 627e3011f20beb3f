/*
 * Holds the serialized layout of a texture atlas cut into square tiles of tailSize pixels: for
 * each source texture, a list of tile indexes, its size and an animation ID. The name-to-index
 * dictionary is flattened into a fixed-stride int list so Unity can serialize it. TailedComponent
 * reads row i at i * maxIndexesCount + j together with animationIndexes[i] and getTextureSize(i),
 * so keys, rows, animation IDs and sizes must share one order. Both dictionary setters walk
 * dict.Keys, so they need the same unchanged dictionary for keys to line up with rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TailedAtlasData : MonoBehaviour
{

    public Texture2D m_TailedTextureAtlas;
    public string[] m_TextureNames;
    /// <summary>
    /// Tile UV rects, hidden from the Inspector but still serialized as a public field.
    /// </summary>
    [HideInInspector]
    public Rect[] m_TailsUVs;
    [Tooltip("Kazdy frame z 'TextureNames' ma prirazene nejake uint IDcko, ktere se pak pouziva pro animovani. Toto je potreba zmenit dle potreby. Defaultne nastavene na <0,#textur - 1>")]
    public int[] m_AnimationIndexes;

    /// <summary>
    /// Filled by setTextureName2TailIndexes_keys in dictionary key order; entry i names row i of
    /// the values list.
    /// </summary>
    [HideInInspector]
    public string[] m_TextureName2TailIndexes_keys;
    /// <summary>
    /// Flat row-major table: row i holds m_MaxIndexesCount slots, and unused slots hold -1.
    /// </summary>
    [HideInInspector]
    public List<int> m_TextureName2TailIndexes_values;

    /// <summary>
    /// Row stride of the values table, equal to the longest index list seen by the last values
    /// setter.
    /// </summary>
    public int m_MaxIndexesCount;

    /// <summary>
    /// Parallel lists appended by setTextureSize; entry i is the size of texture i.
    /// </summary>
    public List<int> m_TextureWidths;
    public List<int> m_TextureHeights;

    public int m_TailSize;

    public Vector2 m_AtlasTextureSize;
    public string m_TailsPrefix = string.Empty;


    public int maxIndexesCount
    {
        get { return m_MaxIndexesCount; }
    }


    public string[] textureNames
    {
        get { return m_TextureNames; }
    }

    public Texture2D tailedTextureAtlas
    {
        get
        {
            return m_TailedTextureAtlas;
        }
        set
        {
            m_TailedTextureAtlas = value;
        }
    }

    public string tailsPrefix
    {
        get
        {
            return m_TailsPrefix;
        }
        set
        {
            m_TailsPrefix = value;
        }
    }

    public Rect[] tailsUVs
    {
        get
        {
            return m_TailsUVs;
        }
        set
        {
            m_TailsUVs = value;
        }
    }

    public Vector2 atlasTextureSize
    {
        get
        {
            return m_AtlasTextureSize;
        }
        set
        {
            m_AtlasTextureSize = value;
        }
    }

    public int[] animationIndexes
    {
        get
        {
            return m_AnimationIndexes;
        }
        set
        {
            m_AnimationIndexes = value;
        }
    }

    public int tailSize
    {
        get
        {
            return m_TailSize;
        }
        set
        {
            m_TailSize = value;
        }
    }


    
    public string[] textureName2TailIndexes_keys
    {
        get
        {
            return m_TextureName2TailIndexes_keys;
        }
    }

    /// <summary>
    /// Copies the keys into a string array in the order the dictionary enumerates them, replacing
    /// any earlier array.
    /// </summary>
    public void setTextureName2TailIndexes_keys(Dictionary<string, ArrayList> dict)
    {
        ArrayList keys = new ArrayList(dict.Keys);
        m_TextureName2TailIndexes_keys = new string[keys.Count];
        for(int i = 0; i < keys.Count; i++)
        {
            m_TextureName2TailIndexes_keys[i] = keys[i] as string;
        }
    }

    public List<int> textureName2TailIndexes_values
    {
        get
        {
            return m_TextureName2TailIndexes_values;
        }
    }
        

    /// <summary>
    /// Builds the padded table in two passes: the first finds the longest list to fix the stride,
    /// the second writes each key's indexes followed by -1 padding. Example: {a: [3, 5], b: [7]}
    /// gives stride 2 and values 3, 5, 7, -1.
    /// </summary>
    public void setTextureName2TailIndexes_values(Dictionary<string, ArrayList> dict)
    {
        int maxIndexesCount = 0;
        ArrayList keys = new ArrayList(dict.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            string key = keys[i] as string;
            ArrayList keyIndexes = dict[key];

            if(keyIndexes.Count > maxIndexesCount)
            {
                maxIndexesCount = keyIndexes.Count;
            }
        }
        m_MaxIndexesCount = maxIndexesCount;

        m_TextureName2TailIndexes_values = new List<int>();

        for (int i = 0; i < keys.Count; i++)
        {
            // Every slot starts at -1, so rows shorter than the stride end in padding that readers
            // skip.
            int[] indexesArray = new int[maxIndexesCount];
            for (int j = 0; j < maxIndexesCount; j++)
            {
                indexesArray[j] = -1;
            }

            string key = keys[i] as string;
            ArrayList keyIndexes = dict[key];
            string log = string.Empty;
            for(int j = 0; j < keyIndexes.Count; j++)
            {
                // Unboxing needs each ArrayList element to be a boxed int; any other boxed type
                // throws InvalidCastException.
                indexesArray[j] = (int)keyIndexes[j];
                log += " " + (int)(keyIndexes[j]);
            }

            for (int j = 0; j < indexesArray.Length; j++)
            {
                m_TextureName2TailIndexes_values.Add(indexesArray[j]);
            }
        }

        // Debug pass only: reads each row back by its stride and logs it, for example 'texture[1]
        // = 7 -1' for the case above.
        for(int i = 0; i < m_TextureName2TailIndexes_values.Count / m_MaxIndexesCount; i++)
        {
            string t = string.Empty;
            int[] indexes = new int[m_MaxIndexesCount];
            for(int j = 0; j < m_MaxIndexesCount; j++)
            {
                indexes[j] = m_TextureName2TailIndexes_values[i * m_MaxIndexesCount + j];
            }

            for (int j = 0; j < indexes.Length; j++)
            {
                t += " " + indexes[j];
            }
            Debug.Log("texture[" + i + "] = " + t);
        }
    }

    /// <summary>
    /// Appends rather than sets, so call order decides the index later passed to getTextureSize;
    /// the lists are created on first use.
    /// </summary>
    public void setTextureSize(Vector2 size)
    {
        if(m_TextureWidths == null)
        {
            m_TextureWidths = new List<int>();
        }
        if (m_TextureHeights == null)
        {
            m_TextureHeights = new List<int>();
        }

        // The cast truncates, so a width of 10.7 is stored as 10.
        m_TextureWidths.Add((int)size.x);
        m_TextureHeights.Add((int)size.y);
    }

    /// <summary>
    /// Reads the two parallel lists; an index past the number of setTextureSize calls throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Vector2 getTextureSize(int index)
    {
        return new Vector2(m_TextureWidths[index], m_TextureHeights[index]);
    }

    /// <summary>
    /// Same array as tailsUVs, exposed read-only.
    /// </summary>
    public Rect[] UVs
    {
        get
        {
            return m_TailsUVs;
        }
    }




}
