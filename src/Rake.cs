using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Rake : MonoBehaviour {
    
	private JettonsClearingFinished m_ClearingCallback = null;

	private List<Jetton3D> m_JettonsToDestroy = null;

	private bool m_ManuallyCleared = false;

	[Tooltip("Jakykoliv zeton, ktery se dostane ve smeru nahoru nad tuto hranici, bude znicen")]
	public float m_KillingZCoordinate = 3.5f;

	[Tooltip("Jak dlouhe jsou hrabe ve smeru vertikalnim")]
	public float m_RakeHalfLength = 3.58f;

	[Tooltip("Jednotlive collidery hrabi")]
	public List<Collider> m_Colliders = new List<Collider>();


	private Vector3 m_InitialPosition = new Vector3(0f, 1.7f, 11f);

	private Vector3 m_DownPosition = new Vector3(0f, 0.85f, 4.3f);


	DateTime m_TimeToManuallyClearScene = DateTime.MaxValue;


	private GameController3D m_GameController;

	// Use this for initialization
	void Start () {
        
		// gameobject isnt singleton.. has to be obtained :(
		this.m_GameController = FindObjectOfType<GameController3D>();

		this.switchOffColliders();
	}

	private void switchOnColliders() {

		foreach (Collider col in this.m_Colliders) {
			col.enabled = true;
		}
	}

	private void switchOffColliders() {

		foreach (Collider col in this.m_Colliders) {
			col.enabled = false;
		}
	}



	void FixedUpdate () {

		// criteria 1 - ve smytecce se nachazi zeton, ktery uz je mimo rozsah hrani
		if (this.m_JettonsToDestroy != null) {
			
			bool jettonSomewhereOutside = false;

			int i = this.m_JettonsToDestroy.Count - 1;
			while (i >= 0) {
				
				if (this.m_JettonsToDestroy[i].transform.position.z >= this.m_KillingZCoordinate) {
					
					Jetton3D jetton = this.m_JettonsToDestroy[i];
					
					Debug.Log("Rake.FixedUpdate() -> Nicim zeton " + jetton.value + ", je nad horni hranici");
					
					this.m_JettonsToDestroy.Remove(jetton);
					Destroy(jetton.gameObject);

					jettonSomewhereOutside = true;
				}

				i--;
			}
			
			if (jettonSomewhereOutside || this.m_ManuallyCleared) {
				if (this.m_JettonsToDestroy.Count == 0 && this.m_ClearingCallback != null) {
					
					this.m_TimeToManuallyClearScene = DateTime.MaxValue;
					this.m_ManuallyCleared = false;

					this.m_ClearingCallback();
					this.m_ClearingCallback = null;
				}
			}
		}

		// criteria 2 - workaround, nekdy se zetony zasekavaji, cekam 10 sekund a kdyz
		// se nedokutali na misto, tak se vymazou a mame cist
		if (DateTime.Compare(DateTime.Now, this.m_TimeToManuallyClearScene) >= 0) {
			
			this.m_TimeToManuallyClearScene = DateTime.MaxValue;
			this.m_ManuallyCleared = true;

			int j = this.m_JettonsToDestroy.Count - 1;
			while (j >= 0) {

				Jetton3D jetton = this.m_JettonsToDestroy[j];
				
				Debug.Log("Rake.FixedUpdate() -> Nicim zeton " + jetton.value + ", vyprsel cas na uklid");
				
				this.m_JettonsToDestroy.Remove(jetton);
				Destroy(jetton.gameObject);

				j--;
			}
		}
	}


	public void clearJettons(List<Jetton3D> jettonsOnBoard, JettonsClearingFinished finishCallback) {

		// check if there is any jetton to remove... stupid monkey test
        if (jettonsOnBoard.Count == 0) {

			// single case init return.. GameController screws something
			// wants to clear, but seems there was no jetton before
			// let it init the clearing structures, jettonsClearingFinished
			// still has to be called to work properly!
			if (this.m_ClearingCallback != null || finishCallback != null) {
				
				if (this.m_ClearingCallback != null) {
					this.m_ClearingCallback();
				}
				else if(finishCallback != null) {
					finishCallback();
				}

				this.m_ClearingCallback = null;
				this.m_TimeToManuallyClearScene = DateTime.MaxValue;
				return;
			}
		}

		// kdyz je GC na prvnim nebo druhem leveli, ty ctverce ne nepotrebuju
		// je to jedna velka prasarna, pamatuj na vecne okerove ctverce!
		if (this.m_GameController.noRakesTime) {
			this.m_ClearingCallback = null;
			this.m_TimeToManuallyClearScene = DateTime.MaxValue;
			return;
		}

		// GC ohaja workaround
		if (jettonsOnBoard.Count == 0) {
			return;
		}
		
		if (finishCallback != null) {
			this.m_ClearingCallback = finishCallback;
		}

		this.m_JettonsToDestroy = jettonsOnBoard;

		if (this.m_TimeToManuallyClearScene == DateTime.MaxValue) {
			this.m_TimeToManuallyClearScene = DateTime.Now.Add(new TimeSpan(0, 0, 10));
		}

		// workaround - assign? :( u3d sraci
		Jetton3D jetonWithSmallestX = null;
		float smallestXCoordinate = float.MaxValue;
		
		foreach (Jetton3D jetton in this.m_JettonsToDestroy) {

            // ctverce s nulovym rigidbody je obcas poser.. a je ne musim videt do okna
            Rigidbody jettonRB = jetton.GetComponent<Rigidbody>();
            jettonRB.isKinematic = false;


			if (jetton.transform.position.x < smallestXCoordinate) {
				jetonWithSmallestX = jetton;
				smallestXCoordinate = jetton.transform.position.x;
			}
		}

		float rakePositionX = Mathf.Clamp(jetonWithSmallestX.transform.position.x + 0.5f, -2.15f, 2.2f);

		this.makeJettonAttack(new Vector3(rakePositionX, jetonWithSmallestX.transform.position.y, jetonWithSmallestX.transform.position.z));
	}

	void makeJettonAttack(Vector3 jettonPosition) {

		this.switchOffColliders();
        	
		// random Z in range from 0 to 0.3 away from jettons Z coordinate + offset is rake length
			Vector3 movedToInsidePosition = new Vector3(jettonPosition.x, this.m_InitialPosition.y, jettonPosition.z + UnityEngine.Random.Range(0f, 0.3f) + this.m_RakeHalfLength);

			StartCoroutine(this.moveRakeInside(0.7f, movedToInsidePosition));
			StartCoroutine(this.moveRakeDown(0.7f, 0.4f, movedToInsidePosition));
			StartCoroutine(this.moveRakeUp(1.4f, 1.1f, movedToInsidePosition.x));
	}

	private IEnumerator moveRakeInside(float duration, Vector3 targetPosition) {

		Vector3 initialPosition = this.transform.position;

		float elapsedTime = 0.0f;

		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;
			
			this.transform.position = Vector3.Lerp(initialPosition, targetPosition, rate);
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator moveRakeDown(float delay, float duration, Vector3 targetPosition) {

		yield return new WaitForSeconds(delay);

		Vector3 initialPosition = this.transform.position;

		Vector3 tpos = new Vector3(targetPosition.x, this.m_DownPosition.y, targetPosition.z);
        
		float elapsedTime = 0.0f;
		
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;

			// lerp to pretty ok i think
			this.transform.position = Vector3.Lerp(initialPosition, tpos, rate);
			yield return new WaitForEndOfFrame();
		}
	}
    
	private IEnumerator moveRakeUp(float delay, float duration, float xPos) {
		
		yield return new WaitForSeconds(delay);
        
        // from here start til the end, jettons fall to the board
        this.switchOnColliders();
		
		Vector3 initialPosition = this.transform.position;
		// posouvani jen vzdy dopredu a pak zpet do boudlicku dolu
		Vector3 targetPosition = new Vector3(xPos, this.m_DownPosition.y, this.m_InitialPosition.z);
		
        
		float elapsedTime = 0.0f;
		
		while (elapsedTime < duration) {
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / duration;
			
			this.transform.position = Vector3.Lerp(initialPosition, targetPosition, rate);
			yield return new WaitForEndOfFrame();
		}

		this.clearJettons(this.m_JettonsToDestroy, null);
	}
	
}
