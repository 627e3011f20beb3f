/*
 * Holds the settings and progress flags kept between sessions: an audio switch, a boolean flag,
 * and a list of ints. The list is stored as an int array so that Unity can serialize it.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class GameProgress
{
	[UnityEngine.SerializeField] private bool m_FirstJettonsGet; // true pokud byly u kvarteta dostupne hodnoty 1 a 2

	[UnityEngine.SerializeField]
	private int[] m_LastBellowJettons;

	[UnityEngine.SerializeField]
	private bool m_AudioIsOn = true;

	public GameProgress(){
		m_FirstJettonsGet = false;
		m_LastBellowJettons = null;
        m_AudioIsOn = true;
	}

	public bool firstJettonsGet { 
		get { return m_FirstJettonsGet; }
		set { m_FirstJettonsGet = value; }
	}

    public bool audioIsOn { 
        get { return m_AudioIsOn; }
        set { m_AudioIsOn = value; }
    }

	public List<int> lastBellowJettons {
	get {
			// The getter returns a new copy each time, so editing the returned list leaves the
			// stored array unchanged. A null array, as left by the constructor, yields an empty
			// list.
			var ret = new List<int>();
			if (m_LastBellowJettons != null) {
				for (int i = 0; i < m_LastBellowJettons.Length; i++) {
					ret.Add (m_LastBellowJettons[i]);
				}
			}
			return ret;
		}
	set {
			m_LastBellowJettons = new int[value.Count];
			for (int i = 0; i < value.Count; i++) {
				m_LastBellowJettons [i] = value [i];
			}
		}
	}
}
