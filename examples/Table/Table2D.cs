using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GameController's table (the 2D one); its scene comes with the 2D table's issue.
/// </summary>
public class Table2D : Table
{
	public Table2D(bool cards3D)
	{
		throw new NotImplementedException("the 2D table is not built yet");
	}

	protected override IEnumerable drag(int value, List<CardInner> from, string place, List<CardInner> to) { yield break; }
	protected override IEnumerable dclick(int value) { yield break; }
	protected override IEnumerable pick(CardInner card) { yield break; }
	protected override void show() { }
}
