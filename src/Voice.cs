/*
 * Plays a random voice line for a game event through the attached AudioSource, one at a time.
 * playVoice skips the call while a clip is still playing. Otherwise it checks a random roll
 * against percentual, then picks a clip for the event type and plays it. Types backed by a list
 * choose from it uniformly; the rest use a single clip field.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EVoiceType
{
    UNKNOWN = 0,
    QUATER_PRICE,
    HALF_PRICE,
    ONE_PRICE,
    
    WELL_DONE_TYPE,
    BONUS_CARD,
    LUCKY_COMBINATION,
    HIGH_BET,
    MIDDLE_BET,
    LOW_BET,
    BIG_HIT,
    LOST,
    LOST_AGAIN,
}

public class Voice : MonoBehaviour {

    // private
    private AudioSource m_Audio;

    // public
    public List<AudioClip> m_QuaterPriceClip = new List<AudioClip>();
    public List<AudioClip> m_HalfPriceClip = new List<AudioClip>();
    public List<AudioClip> m_OnePriceClip = new List<AudioClip>();

    public List<AudioClip> m_WellDoneClips = new List<AudioClip>();
    public AudioClip m_LostAgainClip;
    public List<AudioClip> m_BonusCardClips = new List<AudioClip>();
    public List<AudioClip> m_LuckyCombinationClips = new List<AudioClip>();
    public List<AudioClip> m_HighBetClips = new List<AudioClip>();
    public AudioClip m_MiddleBetClip;
    public AudioClip m_LowBetClip;
    public List<AudioClip> m_BigHitClips = new List<AudioClip>();
    public List<AudioClip> m_LostClips = new List<AudioClip>();

    // Use this for initialization
    void Start () {
        // Needs an AudioSource on the same GameObject; a playVoice call before Start has no source
        // to check.
        m_Audio = GetComponent<AudioSource>();
    }
	
    /// <summary>
    /// percentual is the chance to speak, in the 0 to 1 range: 0.3 plays about 30% of calls, 1 or
    /// more always plays, and 0 plays only on a roll of exactly 0.
    /// </summary>
    public void playVoice(EVoiceType type, float percentual)
    {
        if(m_Audio.isPlaying)
        {
            return;
        }

        // Unity's float Range includes both ends, so the roll lies in [0, 1].
        float rnd = Random.Range(0.0f, 1.0f);
        if(rnd > percentual)
        {
            return;
        }

        AudioClip clip = null;

        if(type == EVoiceType.QUATER_PRICE)
        {
            // The int Range excludes its upper bound, giving an index from 0 to Count - 1; an
            // empty list yields 0, and the indexing then throws.
            int index = Random.Range(0, m_QuaterPriceClip.Count);
            clip = m_QuaterPriceClip[index];
        }
        else if(type == EVoiceType.HALF_PRICE)
        {
            int index = Random.Range(0, m_HalfPriceClip.Count);
            clip = m_HalfPriceClip[index];
        }
        else if (type == EVoiceType.ONE_PRICE)
        {
            int index = Random.Range(0, m_OnePriceClip.Count);
            clip = m_OnePriceClip[index];
        }
        else if (type == EVoiceType.WELL_DONE_TYPE)
        {
            int index = Random.Range(0, m_WellDoneClips.Count);
            clip = m_WellDoneClips[index];
        }
        else if (type == EVoiceType.LUCKY_COMBINATION)
        {
            int index = Random.Range(0, m_LuckyCombinationClips.Count);
            clip = m_LuckyCombinationClips[index];
        }
        else if (type == EVoiceType.BONUS_CARD)
        {
            int index = Random.Range(0, m_BonusCardClips.Count);
            clip = m_BonusCardClips[index];
        }
        else if (type == EVoiceType.HIGH_BET)
        {
            int index = Random.Range(0, m_HighBetClips.Count);
            clip = m_HighBetClips[index];
        }
        else if (type == EVoiceType.MIDDLE_BET)
        {
            // MIDDLE_BET, LOW_BET and LOST_AGAIN use single clips, which may be left unassigned.
            clip = m_MiddleBetClip; 
        }
        else if (type == EVoiceType.LOW_BET)
        {
            clip = m_LowBetClip;
        }
        else if (type == EVoiceType.BIG_HIT)
        {
            int index = Random.Range(0, m_BigHitClips.Count);
            clip = m_BigHitClips[index];
        }
        else if (type == EVoiceType.LOST)
        {
            int index = Random.Range(0, m_LostClips.Count);
            clip = m_LostClips[index];
        }
        else if (type == EVoiceType.LOST_AGAIN)
        {
            clip = m_LostAgainClip;
        }


        // Catches UNKNOWN, which no branch handles, and unassigned single clips, so both stay
        // silent.
        if(clip == null)
        {
            return;
        }


        m_Audio.clip = clip;
        m_Audio.Play();



    }



}
