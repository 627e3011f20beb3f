/*
 * Animates one card by easing its own transform toward a separate target transform, and its scale
 * toward a target scale, every frame. Other code moves a card only by writing to targetTransform
 * or targetScale; Update does the motion. While the card is moving, it shows its texture when it
 * faces the camera and clears it otherwise. Clicks reach GameController3D only when interactable
 * is set, and they need Start to have found the controller first.
 */
using UnityEngine;



public class Card3D : MonoBehaviour {
	
	/// <summary>
	/// Smoothing times in seconds for SmoothDamp. Scale easing also uses m_PositionDamp, and
	/// setDamp overwrites both values.
	/// </summary>
	float m_PositionDamp = 0.2f;
	float m_RotationDamp = 0.2f;
	
	Texture m_CardTexture;
	Texture m_OldStyleTexture;
	Texture m_PokerStyleTexture;
	Transform m_TargetTransform;
	CardSlot m_ParentCardSlot;
	int m_FaceValue;
	
	/// <summary>
	/// Both stay zero until Start copies localScale into them, so toInitialScale restores the scale
	/// the card had at Start.
	/// </summary>
	Vector3 m_InitialScale = Vector3.zero;
	Vector3 m_TargetScale = Vector3.zero;
	
	/// <summary>
	/// SmoothDamp velocity state; it must persist between frames for the easing to stay continuous.
	/// </summary>
	Vector3 m_SmoothVelocity;
	Vector3 m_SmoothScale;
	
	/// <summary>
	/// Velocity for each of the four quaternion components, used as x, y, z, w.
	/// </summary>
	Vector4 m_SmoothRotationVelocity;

	ECardColor m_CardColor = ECardColor.CLUBS;
	public ECardColor cardColor { 
		get { return m_CardColor;  }
		set { m_CardColor = value; }
	}

	ECardValue m_CardValue;
	public ECardValue cardValue { 
		get { return m_CardValue;  }
		set { m_CardValue = value; }
	}

	public Texture cardTexture {
		get { return m_CardTexture;  }
		set { m_CardTexture = value; }
	}

	public Texture oldStyleTexture {
		get { return m_OldStyleTexture;  }
		set { m_OldStyleTexture = value; }
	}

	public Texture pokerStyleTexture {
		get { return m_PokerStyleTexture;  }
		set { m_PokerStyleTexture = value; }
	}

	public CardSlot parentCardSlot {
		get { return m_ParentCardSlot;  }
		set { m_ParentCardSlot = value; }
	}

	public int faceValue {
		get { return m_FaceValue;  }
		set { m_FaceValue = value; }
	}

	bool m_IsInteractable;
	public bool interactable {
		get { return m_IsInteractable; }
		set { m_IsInteractable = value;	}
	}

	/// <summary>
	/// The first read creates an unparented GameObject named after the card plus "Target", placed
	/// at the card's current position and facing, so a new card starts at rest. Later reads return
	/// the same transform.
	/// </summary>
	public Transform targetTransform {
		get { 
			if ( m_TargetTransform == null ) {
				GameObject targetGO = new GameObject (name + "Target");
				m_TargetTransform = targetGO.GetComponent<Transform>();
				m_TargetTransform.position = transform.position;
				m_TargetTransform.forward = transform.forward;
			}
			return m_TargetTransform;
		}
	}

	public void toInitialScale() {
		targetScale = m_InitialScale;
	}
	
	/// <summary>
	/// Write-only. Update eases localScale toward this value while the two differ.
	/// </summary>
	public Vector3 targetScale {
		set { m_TargetScale = value; }
	}

	void Start () {

		// Any targetScale set before Start is overwritten here.
		m_InitialScale = transform.localScale;
		m_TargetScale = transform.localScale;

		m_Controller3D = FindObjectOfType<GameController3D>();
	}
	
	void Update () {
	
		//rotace
		smoothToTargetPositionAndRotation ();

		if ( m_TargetScale != transform.localScale ) {
			smoothToTargetScale();
		}
	}

	public void setDamp (float newPositionDamp, float newRotationDamp) {
		m_PositionDamp = newPositionDamp;
		m_RotationDamp = newRotationDamp;
	}

	void smoothToTargetScale() {
		transform.localScale = Vector3.SmoothDamp (transform.localScale , m_TargetScale, ref m_SmoothScale, m_PositionDamp);
	}

	void smoothToTargetPositionAndRotation() {
	
		//rotate
		if ( targetTransform.position != transform.position || targetTransform.eulerAngles != transform.eulerAngles ) {
			smoothToPointAndDirection(targetTransform.position, m_PositionDamp, targetTransform.rotation, m_RotationDamp); 
		}
	}
	
	/// <summary>
	/// Rotation is eased by damping each quaternion component on its own with its matching velocity
	/// slot, and the result is written straight back to the transform.
	/// </summary>
	void smoothToPointAndDirection(Vector3 targetPoint, float moveSmoothDuration, Quaternion targetRotation, float rotSmoothDuration){
		transform.position = Vector3.SmoothDamp (transform.position, targetPoint, ref m_SmoothVelocity, moveSmoothDuration);
		Quaternion newTargetRotation;
		newTargetRotation.x = Mathf.SmoothDamp (transform.rotation.x, targetRotation.x, ref m_SmoothRotationVelocity.x, rotSmoothDuration);
		newTargetRotation.y = Mathf.SmoothDamp (transform.rotation.y, targetRotation.y, ref m_SmoothRotationVelocity.y, rotSmoothDuration);
		newTargetRotation.z = Mathf.SmoothDamp (transform.rotation.z, targetRotation.z, ref m_SmoothRotationVelocity.z, rotSmoothDuration);
		newTargetRotation.w = Mathf.SmoothDamp (transform.rotation.w, targetRotation.w, ref m_SmoothRotationVelocity.w, rotSmoothDuration);
		transform.rotation = newTargetRotation;
		testVisibility ();
	}

	void testVisibility () {

		//test visibility through the camera
		float angle = Vector3.Angle (Camera.main.transform.forward, transform.forward);
		// For example, 30 degrees between the camera's forward and the card's forward shows the
		// texture, while 120 degrees clears it.
		if ( angle < 90.0f ) {
			frontBecameVisible();
		} else {
			frontBecameHidden();
		}
	}
	
	void frontBecameVisible() {
		GetComponent<Renderer>().material.mainTexture = m_CardTexture;
	}
	
	void frontBecameHidden() {
		GetComponent<Renderer>().material.mainTexture = null;
	}

	/// <summary>
	/// Sets the texture whatever the facing; use it after changing cardTexture.
	/// </summary>
	public void updateMainTexture() {
		GetComponent<Renderer>().material.mainTexture = m_CardTexture;
	}

	GameController3D m_Controller3D;
	void OnMouseDown () {
		Debug.Log ("Card3D.OnMouseDown()");
		// The log line above still prints for non-interactable cards.
		if ( !m_IsInteractable ) {
			return;
		}
		m_Controller3D.manuallySelectedCard(this);
	}
}
