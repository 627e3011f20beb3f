using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuts two small images into tiles with Tail, keeps one of each set of equal tiles, fills a
/// TailedAtlasData with the atlas and the tiles of each image, and shows both images by animation
/// ID with TailedComponent, once for each mapping type.
/// </summary>
public static class TilesExample
{
	public const int TailSize = 4;

	public static void Main()
	{
		foreach (TailedComponent component in build())
		{
			foreach (int frame in new[] { 10, 20 })
			{
				component.showFrame(frame);
				Console.WriteLine(component.m_MappingType + " frame " + frame + ":");
				foreach (Transform tile in component.transform)
				{
					Console.WriteLine("  " + tile.name + " " + tile.GetComponent<SpriteRenderer>().sprite.name + " at " + tile.position);
				}
			}
		}
	}

	/// <summary>
	/// An 8x8 image of four tiles: one tile colour for each of its four quarters.
	/// </summary>
	static Texture2D image(string name, params Color[] quarters)
	{
		Texture2D texture = new Texture2D(2 * TailSize, 2 * TailSize);
		texture.name = name;
		for (int i = 0; i < 4; i++)
		{
			Color[] pixels = new Color[TailSize * TailSize];
			for (int p = 0; p < pixels.Length; p++)
			{
				pixels[p] = p % 2 == 0 ? quarters[i] : Color.white;
			}
			texture.SetPixels(i % 2 * TailSize, i / 2 * TailSize, TailSize, TailSize, pixels);
		}
		return texture;
	}

	/// <summary>
	/// The atlas and two components on it, started; returns the components.
	/// </summary>
	public static List<TailedComponent> build()
	{
		Color red = new Color(1, 0, 0), green = new Color(0, 1, 0), blue = new Color(0, 0, 1);
		Texture2D[] images = { image("first", red, green, red, blue), image("second", blue, blue, green, red) };

		List<Tail> tails = new List<Tail>();
		Dictionary<string, ArrayList> tailIndexes = new Dictionary<string, ArrayList>();
		foreach (Texture2D img in images)
		{
			ArrayList indexes = new ArrayList();
			for (int y = 0; y < img.height; y += TailSize)
			{
				for (int x = 0; x < img.width; x += TailSize)
				{
					Tail tail = new Tail(img.GetPixels(x, y, TailSize, TailSize));
					int index = tails.FindIndex(t => t.Equals(tail));
					if (index < 0)
					{
						index = tails.Count;
						tails.Add(tail);
					}
					indexes.Add(index);
				}
			}
			tailIndexes[img.name] = indexes;
		}

		Texture2D atlas = new Texture2D(tails.Count * TailSize, TailSize);
		atlas.name = "tilesAtlas";
		Sprite[] sprites = new Sprite[tails.Count];
		for (int i = 0; i < tails.Count; i++)
		{
			atlas.SetPixels(i * TailSize, 0, TailSize, TailSize, tails[i].tailPixels);
			sprites[i] = Sprite.Create(atlas, new Rect(i * TailSize, 0, TailSize, TailSize), new Vector2(0.5f, 0.5f));
			sprites[i].name = atlas.name + "_" + i;
		}
		EngineHost.RegisterResources(atlas.name, sprites);

		TailedAtlasData data = new GameObject("TailedAtlasData").AddComponent<TailedAtlasData>();
		data.tailedTextureAtlas = atlas;
		data.setTextureName2TailIndexes_keys(tailIndexes);
		data.setTextureName2TailIndexes_values(tailIndexes);
		foreach (Texture2D img in images)
		{
			data.setTextureSize(new Vector2(img.width, img.height));
		}
		data.tailSize = TailSize;
		data.animationIndexes = new[] { 10, 20 };

		List<TailedComponent> components = new List<TailedComponent>();
		foreach (EMappingType type in new[] { EMappingType.AS_SPRITE, EMappingType.AS_INDEX })
		{
			TailedComponent component = new GameObject("Tailed " + type).AddComponent<TailedComponent>();
			component.m_MappingType = type;
			component.m_TailedData = new List<TailedAtlasData> { data };
			components.Add(component);
		}
		EngineHost.Step();
		return components;
	}
}
