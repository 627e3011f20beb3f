using UnityEngine;

[ExecuteInEditMode]
public class MeshRendererLayer : MonoBehaviour {

	public Renderer m_Renderer;

	public string m_SortingLayer;

	public int m_SortingOrderInLayer;

	// Use this for initialization
	void Start () {

		// if not gives in u3d editor, get it
		if (this.m_Renderer == null) {
			this.m_Renderer = this.GetComponent<Renderer>();
		}

		this.setLayer();
	}

	public void setLayer() {

		if (this.m_Renderer == null) {
			this.m_Renderer = this.GetComponent<Renderer>();
		}

		this.m_Renderer.sortingLayerName = this.m_SortingLayer;
		this.m_Renderer.sortingOrder = this.m_SortingOrderInLayer;
	}
}
