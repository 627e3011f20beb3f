/*
 * Holds an ordered stack of cards, where index 0 is the bottom and the last entry is the top.
 * addCard takes a card from its previous slot, then sets the card's target rotation and position
 * so that it lands one card-thickness further along the stack. Card3D's own Update then animates
 * the card there. faceValue sums the stack. When a reference transform is set, the slot follows it
 * each physics step.
 */
using UnityEngine;
using System.Collections.Generic;






public class CardSlot : MonoBehaviour {
	
	List<Card3D> m_CardList = new List<Card3D>();
	public List<Card3D> cardList {
		get { return m_CardList; }
		set { m_CardList = value; }
	}

	/// <summary>
	/// When set, the code negates each card's stacking offset, so the stack grows the opposite way
	/// along the slot's local axes.
	/// </summary>
	[Tooltip("Jestli se ma balicek vytvaret nahoru nebo smerem dolu. (-1 = prvni priletajici karta je nejniz v balicku, dalsi jsou nad ni")]
	[SerializeField]
	bool m_InverseStack;
	[Tooltip("Existuje nejaky referencni objekt, kteryho se mam neustale drzet")]
	[SerializeField]
	Transform m_CatchMyOpponent;
	[Tooltip("Pokud existuje nejaky referencni protejsek, ktereho se drzim -> o kolik pred nim se nachazim (ve smeru Z)")]
	[SerializeField]
	float m_ZOffset;
	
	/// <summary>
	/// Limits the Inspector slider. addCard passes both damp values to every card it takes in.
	/// </summary>
	[Range(0.05f, 0.8f)]
	[SerializeField]
	float m_PositionDamp = 0.2f;
	
	[Range(0.05f, 0.8f)]
	[SerializeField]
	float m_RotationDamp = 0.2f;
	
	void Awake () {
		
	}
	
	/// <summary>
	/// Returns 0 for an empty slot; for example, cards worth 10 and 11 give 21.
	/// </summary>
	public int faceValue () {
		int value = 0;
		for ( int i=0 ; i<cardList.Count; i++ ){
			//udela si prirazeni
			value = value + cardList[i].faceValue;
		}
		return value;
	}
	
	public Card3D topCard () {
		if ( cardList.Count > 0 ) {
			return cardList[cardList.Count - 1];	
		} else {
			return null;
		}
	}
	
	public Card3D bottomCard () {
		if ( cardList.Count > 0 ) {
			return cardList[0];	
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// A null card changes nothing and returns false. The card is removed from its old slot before
	/// it is added here, so re-adding a card to the same slot moves it to the top.
	/// </summary>
	public bool addCard ( 
	                     Card3D card,
	                     bool rotationDisabled = false,
	                     bool addEffect3D = false) {
		
		if ( card != null ) {
			
			//remove from the previous one - if it has one
			if ( card.parentCardSlot!= null ){
				card.parentCardSlot.removeCard(card);
			}
			
			//add it to the actual
			card.parentCardSlot = this;
			cardList.Add (card);
			card.targetTransform.rotation = transform.rotation;
			
			//narandomovat krasneeeeee
			if ( !rotationDisabled ) {
				// Gives the card a small random turn of up to 0.4 degrees either way, so the stack
				// looks uneven.
				card.targetTransform.Rotate(card.targetTransform.forward, Random.Range(-0.4f, 0.4f), Space.Self);
			}
			
			//dat to na array pozici. tedka predpokladame stejnou orientaci jako u tohohle objektu
			float height = card.GetComponent<BoxCollider>().size.z;
			card.targetTransform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
			float zOffset = 0;
			
			if ( addEffect3D ) {
				// The count already includes the new card, so the third card gets 0.015.
				zOffset = cardList.Count * 0.005f;
			}
			
			//test to the vertical position
			if ( m_InverseStack ) {
				// The target is already rotated like the slot, so this moves along the slot's
				// local axes. For example, a third card 0.01 thick is offset 0.03 on local z.
				card.targetTransform.Translate((new Vector3(0.0f, zOffset, cardList.Count * height)) * -1.0f, Space.Self);
			} else {
				card.targetTransform.Translate(new Vector3(0.0f, zOffset, cardList.Count * height), Space.Self);
			}
			
			card.setDamp(m_PositionDamp, m_RotationDamp);


			return true;
		}
		
		return false;
	}
	
	public void removeCard ( Card3D card ) {
		// The card's target transform is left as it was, and any cards above it keep their
		// positions.
		card.parentCardSlot = null;
		cardList.Remove(card);
	}
	
	void FixedUpdate () {
		if ( m_CatchMyOpponent != null ) {
			// Follows the referenced object on X and Y, and stays the offset in front of it on Z.
			gameObject.transform.position = new Vector3(m_CatchMyOpponent.transform.position.x,
			                                            m_CatchMyOpponent.transform.position.y,
			                                            m_CatchMyOpponent.transform.position.z + m_ZOffset);
		}
	}
}
