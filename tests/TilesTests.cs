/*
 * Checks tiled images built from atlases of equal-size tiles, where a frame is shown as one child
 * sprite per tile and the tests read each child's sprite name and position. One test compares the
 * two mappings built by TilesExample. The other mixes a second one-tile atlas into index mapping
 * and checks that switching frames replaces the tiles shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TilesTests
{
	/// <summary>
	/// Shows the frame and lists the component's children as sprite name and position, in child
	/// order.
	/// </summary>
	static List<string> frame(TailedComponent component, int id)
	{
		component.showFrame(id);
		return component.transform.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name + " " + t.position).ToList();
	}

	[Fact]
	public void EqualTilesAreKeptOnceAndBothMappingsShowEachImage()
	{
		EngineHost.Reset();
		List<TailedComponent> components = TilesExample.build();
		// The atlas is three tiles wide even though frame 10 alone places four tiles, since its
		// repeated tile is kept once.
		Assert.Equal(3 * TilesExample.TailSize, components[0].m_TailedData[0].tailedTextureAtlas.width);
		List<string> first = new List<string> { "tilesAtlas_0 (-1.99, -1.99, 0.00)", "tilesAtlas_1 (2.00, -1.99, 0.00)", "tilesAtlas_0 (-1.99, 2.00, 0.00)", "tilesAtlas_2 (2.00, 2.00, 0.00)" };
		// Each mapping type must give the same names and positions for frame 10 and the same tile
		// order for frame 20.
		foreach (TailedComponent component in components)
		{
			Assert.Equal(first, frame(component, 10));
			Assert.Equal(new[] { "tilesAtlas_2", "tilesAtlas_2", "tilesAtlas_1", "tilesAtlas_0" }, frame(component, 20).Select(s => s.Split(' ')[0]));
		}
	}

	[Fact]
	public void IndexMappingKeepsEachAtlasSpritesAndDropsTheTilesAFrameNoLongerNeeds()
	{
		EngineHost.Reset();
		TailedAtlasData first = TilesExample.build()[0].m_TailedData[0];
		Texture2D atlas = new Texture2D(TilesExample.TailSize, TilesExample.TailSize);
		atlas.name = "singleAtlas";
		Sprite tile = Sprite.Create(atlas, new Rect(0, 0, TilesExample.TailSize, TilesExample.TailSize), new Vector2(0.5f, 0.5f));
		tile.name = "singleAtlas_0";
		// The one-tile atlas is registered as a resource under its own name, with its single
		// sprite named after the atlas.
		EngineHost.RegisterResources(atlas.name, new[] { tile });
		TailedAtlasData second = new GameObject("SingleAtlasData").AddComponent<TailedAtlasData>();
		second.tailedTextureAtlas = atlas;
		// The same dictionary serves for both the keys and the values of the name-to-index map,
		// with "single" pointing at tile 0, and frame 30 is this atlas's only animation index.
		Dictionary<string, ArrayList> indexes = new Dictionary<string, ArrayList> { { "single", new ArrayList { 0 } } };
		second.setTextureName2TailIndexes_keys(indexes);
		second.setTextureName2TailIndexes_values(indexes);
		second.setTextureSize(new Vector2(TilesExample.TailSize, TilesExample.TailSize));
		second.tailSize = TilesExample.TailSize;
		second.animationIndexes = new[] { 30 };
		TailedComponent component = new GameObject("Tailed by two atlases").AddComponent<TailedComponent>();
		component.m_MappingType = EMappingType.AS_INDEX;
		component.m_TailedData = new List<TailedAtlasData> { first, second };
		EngineHost.Step();

		Assert.Equal(new[] { "tilesAtlas_0", "tilesAtlas_1", "tilesAtlas_0", "tilesAtlas_2" }, frame(component, 10).Select(s => s.Split(' ')[0]));
		// After frame 30 and a step, only the single atlas's tile is left, at the origin; the four
		// tiles of frame 10 are gone.
		component.showFrame(30);
		EngineHost.Step();
		Assert.Equal(new[] { "singleAtlas_0 (0.00, 0.00, 0.00)" }, frame(component, 30));
	}
}
