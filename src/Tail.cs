/*
 * Keeps an RGBA pixel array together with a Texture2D holding the same pixels, plus a freely
 * settable tmpIndex. Constructors either build the texture from pixels or read the pixels back
 * from an existing texture. Equals compares two instances pixel by pixel.
 */
using System;

using UnityEngine;

public class Tail {
    
	private Color[] m_TailData;

	private Texture2D m_TailTexture;

	private int m_TmpIndex;

	public Tail(Color[] data)
	{
		this.m_TailData = data;

		// The side is the truncated square root of the length, so a 64-pixel array becomes an 8×8
		// texture.
		var size = (int)Math.Sqrt(this.m_TailData.Length);

		this.m_TailTexture = new Texture2D(size, size, TextureFormat.RGBA32, false);
		this.m_TailTexture.SetPixels(0, 0, size, size, data);
		this.m_TailTexture.Apply();

		this.m_TmpIndex = 0;
	}

	public Tail (Texture2D sourceTexture, int tmpIndex = 0) {

		this.m_TailTexture = sourceTexture;
		// The given texture is kept by reference, and the pixels are read from it as it stands
		// now.
		this.m_TailData = sourceTexture.GetPixels(0, 0, sourceTexture.width, sourceTexture.height);

		this.m_TmpIndex = tmpIndex;
	}

	public Tail(Color[] data, int width, int height) {

		this.m_TailData = data;
		
		this.m_TailTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
		this.m_TailTexture.SetPixels(0, 0, width, height, data);
		this.m_TailTexture.Apply();

		this.m_TmpIndex = 0;
	}

	public Color[] tailPixels {
		get { return this.m_TailData; }
	}

	public bool Equals(Tail other) {
		
		if (this.m_TailData.Length != other.tailPixels.Length) {
			return false;
		}

		for (int i = 0; i < this.m_TailData.Length; i++) {
			// Channels are compared exactly, with no tolerance, and width and height are never
			// checked, only length and values.
			if ((this.m_TailData[i].r != other.tailPixels[i].r) 
		       || (this.m_TailData[i].g != other.tailPixels[i].g)
		       || (this.m_TailData[i].b != other.tailPixels[i].b)
		       || (this.m_TailData[i].a != other.tailPixels[i].a)) {
				
				return false;
			}
		}
		
		return true;
	}

	public int tmpIndex {
		get { return  this.m_TmpIndex; }
		set { this.m_TmpIndex = value; }
	}

	public Texture2D texture {
		get { return this.m_TailTexture; }
	}
}
