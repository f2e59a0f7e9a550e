/*
 * Checks helper components and static utilities one at a time: tile meshes from an 8 by 8 atlas,
 * pixel snapping, item equipping, random and math helpers, currency parsing, collection
 * extensions, hierarchy and transform lookups, date values in PlayerPrefs and field reflection.
 * Components go on bare game objects and are started by one frame; the static helpers are called
 * directly.
 */
using System;
using System.Collections.Generic;
using Stuff;
using Stuff.ExtensionMethods;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	/// <summary>
	/// The component is set up before Frames so the mesh it builds on start uses these values.
	/// </summary>
	static Mesh Tiles<T>(Action<T> set) where T : ObjectFromTile
	{
		var g = new GameObject("G");
		var f = g.AddComponent<MeshFilter>();
		set(g.AddComponent<T>());
		Frames();
		return f.mesh;
	}

	/// <summary>
	/// UV of the top-left corner of tile (i, j), inset by 0.005 of a tile, with v counted down from
	/// the top: Uv(2, 3) = (2.005 / 8, 1 - 3.005 / 8).
	/// </summary>
	static Vector2 Uv(int i, int j) => new Vector2((i + 0.005f) / 8, 1 - (j + 0.005f) / 8);

	[Fact]
	public void OneTileBuildsAQuadWithItsAtlasUVs()
	{
		Mesh m = Tiles<OneTile>(t => { t.x = 2; t.y = 3; });
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, m.triangles);
		Assert.Equal(new Vector3(-1, -1, 0), m.vertices[2]);
		// uv[0] is the inset top-left corner and uv[2] the inset opposite corner, at 2.995 = 3 -
		// 0.005.
		Assert.True(Uv(2, 3) == m.uv[0] && new Vector2(2.995f / 8, 1 - 3.995f / 8) == m.uv[2]);
	}

	[Fact]
	public void WindowFromTilesTakesBorderTilesAtTheEdgesAndTheMiddleTileInside()
	{
		// A 3 by 3 window makes nine quads of four vertices, 36 in all. Quad k owns vertices 4k to
		// 4k + 3 and triangle entries 6k to 6k + 5, so quad 4 is the centre. With start_x 1, quad
		// 0 takes tile (1, 0), quad 1 takes (2, 0), the centre takes (2, 1) and quad 8 takes (3,
		// 2).
		Mesh m = Tiles<WindowFromTiles>(w => { w.x = 3; w.y = 3; w.start_x = 1; });
		Assert.Equal(36, m.vertices.Length);
		Assert.Equal(new Vector3(-1, -1, 0), m.vertices[16]);
		Assert.Equal(new[] { 16, 17, 18, 18, 19, 16 }, m.triangles[24..30]);
		Assert.True(Uv(1, 0) == m.uv[0] && Uv(2, 1) == m.uv[16] && Uv(3, 2) == m.uv[32] && Uv(2, 0) == m.uv[4]);
	}

	[Fact]
	public void PixelSnapSnapsOnlyInEditMode()
	{
		var p = new GameObject("P").AddComponent<PixelSnap>();
		p.half_x = true;
		p.transform.localPosition = new Vector3(1.7f, 2.2f, 3.9f);
		// Nothing snaps in play mode. In edit mode x goes down to a half step and y and z go down
		// to whole units: 1.7 becomes 1.5, 2.2 becomes 2 and 3.9 becomes 3, while -1.5 is already
		// on the grid.
		Frames();
		Assert.Equal(1.7f, p.transform.localPosition.x);
		Engine.editMode = true;
		Frames();
		Assert.Equal(new Vector3(1.5f, 2, 3), p.transform.localPosition);
		p.transform.localPosition = new Vector3(-1.5f, 0, 0);
		Frames(3);
		Assert.Equal(-1.5f, p.transform.localPosition.x);
	}

	[Fact]
	public void EquipItemsEquipsKnownIdsOnStartAndRemovesItself()
	{
		var g = new GameObject("E");
		g.AddComponent<InvDatabase>().items.Add(new InvBaseItem { id = 7, slot = InvBaseItem.Slot.Boots });
		g.AddComponent<EquipItems>().itemIDs = new[] { 7, 99 };
		// Frames starts the component. Id 7 is found in the database and equipped in the boots
		// slot of the InvEquipment that now sits on the object. Id 99 is not found and is named in
		// console output. The component then removes itself.
		Assert.Contains("99", Log(() => Frames()));
		Assert.Equal(7, g.GetComponent<InvEquipment>().equippedItems[(int)InvBaseItem.Slot.Boots].id);
		Assert.Null(g.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsOnClick()
	{
		var g = new GameObject("R");
		// Equal minimum and maximum levels fix the random item's level at 3.
		g.AddComponent<InvDatabase>().items.Add(new InvBaseItem { slot = InvBaseItem.Slot.Shield, minItemLevel = 3, maxItemLevel = 3 });
		var e = g.AddComponent<EquipRandomItem>().equipment = g.AddComponent<InvEquipment>();
		Run("tap R");
		Assert.Equal(3, e.equippedItems[(int)InvBaseItem.Slot.Shield].itemLevel);
	}

	[Fact]
	public void GnatMiscModJaggedArraysNextExcludingAndRandomPermutation()
	{
		// mod returns a result in [0, m): -1 mod 5 is 4, -6 mod 3 is 0 and -0.5 mod 2 is 1.5.
		Assert.Equal((4, 0, 1.5f), (GnatMisc.mod(-1, 5), GnatMisc.mod(-6, 3), GnatMisc.mod(-0.5f, 2f)));
		var a = GnatMisc.CreateJaggedArray<int[][][]>(2, 3, 4);
		Assert.Equal((2, 3, 4), (a.Length, a[1].Length, a[1][2].Length));
		var r = new System.Random();
		var seen = new SortedSet<int>();
		// 300 draws from 0 to 4 make it unlikely that an allowed value is missed, so the set shows
		// that exactly the excluded values never appear.
		for (int i = 0; i < 300; i++)
		{
			Assert.NotEqual(3, r.NextExcluding(5, 3));
			seen.Add(r.NextExcluding(5, new[] { 2, 0 }));
		}
		Assert.Equal(new[] { 1, 3, 4 }, seen);
		var orders = new HashSet<string>();
		for (int i = 0; i < 50; i++)
			orders.Add(string.Join(",", GnatMisc.RandomPermutation(new[] { 0, 1 })));
		Assert.Equal(2, orders.Count);
	}

	[Fact]
	public void FrequencyDistributionFollowsItsWeights()
	{
		// value returns an index drawn by weight: (0, 2, 0) always gives 1, and (1, 3) gives 1
		// three times in four, about 750 times in 1000.
		var only = new MathfUtilities.RandomFromFrequencyDistribution(0, 2, 0);
		var d = new MathfUtilities.RandomFromFrequencyDistribution(1, 3);
		int ones = 0;
		for (int i = 0; i < 1000; i++)
		{
			Assert.Equal(1, only.value);
			ones += d.value;
		}
		Assert.InRange(ones, 700, 800);
	}

	[Fact]
	public void CurrencyParsingSplitsSymbolAndValue()
	{
		// Under de-DE the comma is the decimal mark, yet "1.99" still parses as 1.99. The culture
		// is restored before the asserts so a failure does not leave it set. A string with no
		// digits yields the whole text as the symbol and 0 as the value.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		Stuff.String.ParseValueAndCurrency("$1.99", out string c, out double v);
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Assert.Equal(("$", 1.99), (c, v));
		Stuff.String.ParseValueAndCurrency("EUR", out c, out v);
		Assert.Equal(("EUR", 0.0), (c, v));
	}

	[Fact]
	public void AddRangeKeepsExistingKeysAndResizeGrowsAndShrinks()
	{
		var d = new Dictionary<int, string> { [1] = "a" };
		// AddRange keeps the existing value for a repeated key. Resize pads with the given value
		// or truncates.
		d.AddRange(new Dictionary<int, string> { [1] = "b", [2] = "c" });
		Assert.Equal(new Dictionary<int, string> { [1] = "a", [2] = "c" }, d);
		var l = new List<int> { 1, 2, 3 };
		l.Resize(5, 9);
		Assert.Equal(new[] { 1, 2, 3, 9, 9 }, l);
		l.Resize(2, 0);
		Assert.Equal(new[] { 1, 2 }, l);
	}

	[Fact]
	public void HierarchyTransformDatePrefsAndReflectionHelpers()
	{
		var root = new GameObject("Root");
		var a = new GameObject("A");
		var b = new GameObject("B");
		var c = new GameObject("C");
		a.transform.parent = b.transform.parent = root.transform;
		c.transform.parent = a.transform;
		foreach (var g in new[] { root, a, c })
			g.AddComponent<MeshFilter>();
		// Get_From_Parents skips c's own filter and returns its parent's, and Get_From_Brotherhood
		// finds a sibling's. The children list holds one entry, although root, a and grandchild c
		// all have filters.
		Assert.Same(a.GetComponent<MeshFilter>(), HierarchyUtilities.Get_From_Parents<MeshFilter>(c));
		Assert.Same(a.GetComponent<MeshFilter>(), HierarchyUtilities.Get_From_Brotherhood<MeshFilter>(b));
		Assert.Single(HierarchyUtilities.GetListOfComponentsInChildren<MeshFilter>(root));
		b.transform.localPosition = b.transform.localScale = Vector3.one * 2;
		// With true the position is zeroed but the scale of 2 stays.
		TransformUtilities.ResetTransform(b, true);
		Assert.Equal((Vector3.zero, Vector3.one * 2), (b.transform.localPosition, b.transform.localScale));
		var t = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
		PlayerPreffsDateTime.SetDateTime("d", t);
		Assert.Equal(DateTimeKind.Utc, PlayerPreffsDateTime.GetDateTime("d", DateTime.MinValue).Kind);
		// A missing key returns the default, and with true that default is also stored, so the
		// next read returns t even with a different default.
		Assert.Equal(t, PlayerPreffsDateTime.GetDateTime("e", t, true));
		Assert.Equal(t, PlayerPreffsDateTime.GetDateTime("e", DateTime.MinValue));
		// The set id 4 comes first, followed by two other int field values of a new item.
		Assert.Equal(new[] { 4, 1, 50 }, ReflectionUtilities.CollectAllFields<int, InvBaseItem>(new InvBaseItem { id = 4 }));
	}
}
