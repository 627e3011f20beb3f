/*
 * Builds a deck of Card3D objects from texture lists. For each texture in the list the style
 * selects, it instantiates a random prefab and gives the card both textures at the same index. It
 * places the card's target at a given transform or at a fixed default. Value and suit come from
 * substrings of the texture name. Cards are appended to cardList, which is never cleared, so each
 * call adds another full deck.
 */
using UnityEngine;
using System.Collections.Generic;


public class CardDeck : MonoBehaviour {
	
	/// <summary>
	/// Paired by index with m_PokerCardTextures. Both lists are read at index i, so each must be at
	/// least as long as the list driving the loop.
	/// </summary>
	public List<Texture> m_CardTextures = new List<Texture>();

	public List<Texture> m_PokerCardTextures = new List<Texture>();

	/// <summary>
	/// Each prefab needs a Card3D component; the GetComponent result is used without a null check.
	/// </summary>
	public List<GameObject> m_CardPrefabs = new List<GameObject>();
	
	private List<Card3D> m_CardList = new List<Card3D>();
	
	
	public List<Card3D> cardList {
		get { return m_CardList; }
	}


	public void instantiatePackage( ECardStyle cardsType, Transform initialTransform = null ){
		
		// The style chooses which list sets the count, the card name and the texture shown.
		if (cardsType == ECardStyle.OLD_STYLE) {
			for ( int i=0; i<m_CardTextures.Count; i++ ) {
			
				//get the random card from prefabs and set it up
				GameObject randomGameObject = m_CardPrefabs[Random.Range(0, m_CardPrefabs.Count)];
				GameObject cardGameObj = (GameObject) GameObject.Instantiate(randomGameObject);
				Card3D card = cardGameObj.GetComponent<Card3D>();
				card.gameObject.name = m_CardTextures[i].name;
				card.oldStyleTexture = m_CardTextures[i];
				card.pokerStyleTexture = m_PokerCardTextures[i];
				card.cardTexture = m_CardTextures[i];
			
				//if we choose initial position, set it as initial position. If not, set it somewhere.
				if ( initialTransform != null ) {
					// Reading targetTransform here creates the target at the spawn point, so the
					// card then flies from there to this position.
					card.targetTransform.position = initialTransform.position;
					card.targetTransform.rotation = initialTransform.rotation;
				} else {
					// Fallback target when no initial transform is given.
					card.targetTransform.position = new Vector3(0.0f, 6.0f, 1.0f);
					card.targetTransform.eulerAngles = new Vector3(-90.0f, 180.0f, 0.0f);
				}
			
				//set the card value
				card.faceValue = stringToFaceValue(card.gameObject.name);
				// The method only sets properties on the card, so the ref changes nothing the
				// caller sees.
				ConvertNameToValue(card.gameObject.name, ref card);
				//and set it to the deck
				m_CardList.Add(card);
			}
		} else { 

			for ( int i=0; i<m_PokerCardTextures.Count; i++ ) {
				
				//get the random card from prefabs and set it up
				GameObject randomGameObject = m_CardPrefabs[ Random.Range(0, m_CardPrefabs.Count)];
				GameObject cardGameObj = (GameObject) GameObject.Instantiate(randomGameObject);
				Card3D card = cardGameObj.GetComponent<Card3D>();
				card.gameObject.name = m_PokerCardTextures[i].name;
				card.oldStyleTexture = m_CardTextures[i];
				card.pokerStyleTexture = m_PokerCardTextures[i];
				card.cardTexture = m_PokerCardTextures[i];
				
				//if we choose initial position, set it as initial position. If not, set it somewhere.
				if ( initialTransform != null ) {
					card.targetTransform.position = initialTransform.position;
					card.targetTransform.rotation = initialTransform.rotation;
				} else {
					card.targetTransform.position = new Vector3(0.0f, 6.0f, 1.0f);
					card.targetTransform.eulerAngles = new Vector3(-90.0f, 180.0f, 0.0f);
				}
				
				//set the card value
				card.faceValue = stringToFaceValue(card.gameObject.name);
				ConvertNameToValue(card.gameObject.name, ref card);
				//and set it to the deck
				m_CardList.Add(card);
			}
			
		}
		
	}


	/// <summary>
	/// The first matching substring wins, and the matches are case-sensitive. For example,
	/// "Clubs_12" fails 7 through 11, so it gets _12 and CLUBS. If nothing matches, cardValue and
	/// cardColor keep whatever they already held.
	/// </summary>
	public static void ConvertNameToValue( string input, ref Card3D card ){
		if ( input.Contains ("7") ) {
			card.cardValue = ECardValue._7;
		} else if (input.Contains ("8")) {
			card.cardValue = ECardValue._8;
		} else if (input.Contains ("9")) {
			card.cardValue = ECardValue._9;
		} else if (input.Contains ("10")) {
			card.cardValue = ECardValue._10;
		} else if (input.Contains ("11")) {
			card.cardValue = ECardValue._11;
		} else if (input.Contains ("12")) {
			card.cardValue = ECardValue._12;
		} else if (input.Contains ("King")) {
			card.cardValue = ECardValue._KING;
		} else if (input.Contains ("Ace")) {
			card.cardValue = ECardValue._ACE;
		}

		if ( input.Contains("Clubs") ) {
			card.cardColor = ECardColor.CLUBS;
		} else if ( input.Contains("Diamonds") ) {
			card.cardColor = ECardColor.DIAMONDS;
		} else if ( input.Contains("Spades") ) {
			card.cardColor = ECardColor.SPADES;
		} else if ( input.Contains("Hearts") ) {
			card.cardColor = ECardColor.HEARTS;
		}

	}

	
	/// <summary>
	/// Digits 7 to 10 are tried in order, then four fixed words give 11 to 14, then lowercase words
	/// give 10 or 11, and anything else gives 0. For example, "hearts_queen" matches no digit or
	/// capitalised word and returns 10.
	/// </summary>
	int stringToFaceValue( string input){
		
		//poker stype card
		for ( int i=7; i<11; i++) {
			if ( input.Contains(i.ToString()) ){
				return i;
			}
		}
		if ( input.Contains("Spodek") ) {
			return 11;
		}
		if ( input.Contains("Svrsek") ) {
			return 12;
		}
		if ( input.Contains("Kral") ) {
			return 13;
		}
		if ( input.Contains("Eso") ) {
			return 14;
		}
		
		//olds style
		if ( input.Contains ( "jack" ) || input.Contains("queen") || input.Contains ( "king" )) {
			return 10;
		}
		if ( input.Contains ( "ace" ) ) {
			return 11;
		}
		
		return 0;
	}
}
