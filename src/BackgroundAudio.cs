/*
 * Plays the clips in m_Ambients in random order on this GameObject's AudioSource, picking a new
 * one whenever playback stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundAudio : MonoBehaviour
{

    public List<AudioClip> m_Ambients = new List<AudioClip>();
    AudioSource m_Audio;
    int        m_CurrAmbient = 0;

    // Use this for initialization
    void Start()
    {
        m_Audio         = GetComponent<AudioSource>();
        // Integer Random.Range excludes its upper bound, so the index runs 0 to Count-1; the list
        // needs at least one clip.
        m_CurrAmbient   = Random.Range(0, m_Ambients.Count);
        m_Audio.clip    = m_Ambients[m_CurrAmbient];
        m_Audio.Play();
    }

    void FixedUpdate()
    {
        // The next pick may repeat the clip that just ended.
        if (!m_Audio.isPlaying)
        {
            m_CurrAmbient   = Random.Range(0, m_Ambients.Count);
            m_Audio.clip    = m_Ambients[m_CurrAmbient];
            m_Audio.Play();
        }
    }

}
