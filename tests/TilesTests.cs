using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TilesTests
{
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
		Assert.Equal(3 * TilesExample.TailSize, components[0].m_TailedData[0].tailedTextureAtlas.width);
		List<string> first = new List<string> { "tilesAtlas_0 (-1.99, -1.99, 0.00)", "tilesAtlas_1 (2.00, -1.99, 0.00)", "tilesAtlas_0 (-1.99, 2.00, 0.00)", "tilesAtlas_2 (2.00, 2.00, 0.00)" };
		foreach (TailedComponent component in components)
		{
			Assert.Equal(first, frame(component, 10));
			Assert.Equal(new[] { "tilesAtlas_2", "tilesAtlas_2", "tilesAtlas_1", "tilesAtlas_0" }, frame(component, 20).Select(s => s.Split(' ')[0]));
		}
	}
}
