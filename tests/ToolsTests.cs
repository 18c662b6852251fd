/*
 * Checks assorted helpers: antialiased line drawing into a texture, index wrapping in
 * CollectionSpawner, wind values pushed to shader globals, a vertex-painted mesh copy, an enum
 * flag test, vector pitch and yaw, list wrap and shuffle helpers, and integer and float ranges.
 * Each test stands alone after Host.Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The tools in the code.
public class ToolsTests
{
	public ToolsTests() { Host.Reset(); }

	[Fact]
	public void DrawLineSetsPixelsAlongShallowAndSteepLines()
	{
		var texture = new Texture2D(16, 16);
		GUITools.DrawLine(texture, new Vector2(0, 0), new Vector2(10, 5), Color.red);
		// On the line from 0,0 to 10,5, x = 4 lands exactly on y = 2 and gets full alpha. At x =
		// 1, y = 0.5 splits half alpha between rows 0 and 1, and a pixel far from the line keeps
		// its colour.
		Assert.Equal(1f, texture.GetPixel(4, 2).a, 3);
		Assert.Equal(0.5f, texture.GetPixel(1, 0).a, 3);
		Assert.Equal(0.5f, texture.GetPixel(1, 1).a, 3);
		Assert.NotEqual(Color.red, texture.GetPixel(4, 8));

		var steep = new Texture2D(16, 16);
		// The steep line is given from its end back to its start, and at x = 2 it lands exactly on
		// y = 4, so that pixel gets full alpha and the colour's red.
		GUITools.DrawLine(steep, new Vector2(5, 10), new Vector2(0, 0), Color.red);
		Assert.Equal(1f, steep.GetPixel(2, 4).a, 3);
		Assert.Equal(Color.red.r, steep.GetPixel(2, 4).r);

		// Falling as x rises; each endpoint is split between its pixel and the one above.
		var falling = new Texture2D(16, 16);
		GUITools.DrawLine(falling, new Vector2(2, 13.5f), new Vector2(14, 4.5f), Color.red);
		Assert.Equal(0.25f, falling.GetPixel(2, 14).a, 3);
		// The slope is -9/12 = -0.75, so at x = 4 the line is at 13.5 - 1.5 = 12 exactly and gets
		// full alpha.
		Assert.Equal(1f, falling.GetPixel(4, 12).a, 3);
		Assert.Equal(0.75f, falling.GetPixel(13, 5).a, 3);
		Assert.Equal(0.25f, falling.GetPixel(14, 5).a, 3);

		// A line ending a quarter into a pixel's column covers three quarters of that pixel.
		var partial = new Texture2D(16, 16);
		GUITools.DrawLine(partial, new Vector2(0, 0), new Vector2(10.25f, 0), Color.red);
		Assert.Equal(0.75f, partial.GetPixel(10, 0).a, 3);
	}

	[Fact]
	public void CollectionSpawnerWrapsIndices()
	{
		var spawner = new GameObject("spawner").AddComponent<CollectionSpawner>();
		spawner.items = Enumerable.Range(0, 4).Select(i => new GameObject("item" + i)).ToArray();
		spawner.count = 4;
		spawner.Hide();
		// Show and Hide wrap the index by count, so -1 is item 3 and 5 is item 1.
		spawner.Show(-1);
		spawner.Show(5);
		Assert.Equal(new[] { false, true, false, true }, spawner.items.Select(i => i.activeInHierarchy).ToArray());
		spawner.Hide(-1);
		// Show(3, 2) shows two items starting at 3 and wrapping, so items 3 and 0 appear; Hide(7)
		// wraps to item 3.
		spawner.Show(3, 2);
		Assert.Equal(new[] { true, true, false, true }, spawner.items.Select(i => i.activeInHierarchy).ToArray());
		spawner.Hide(7);
		Assert.False(spawner.items[3].activeInHierarchy);

		// Index 4 is item 0 a lap on.
		new GameObject("track").AddComponent<Track>().trackLength = 1005;
		spawner.distance = 500;
		// The expected value is 125 plus one track length of 1005.
		Assert.Equal(125f + 1005f, spawner.GetItemDistance(4));
	}

	[Fact]
	public void WindSendsForwardAndStrengthEachFrame()
	{
		var wind = new GameObject("wind").AddComponent<WindController>();
		wind.strength = 12f;
		wind.turbulence = 0.5f;
		wind.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Step(1f / 60f);
		// A rotation of 90 degrees about y points forward along +x, giving x = 1 and z = 0, while
		// w carries the strength of 12.
		Vector4 global = Shader.GetGlobalVector("_WindDirection");
		Assert.Equal(1f, global.x, 4);
		Assert.Equal(0f, global.z, 4);
		Assert.Equal(12f, global.w);
		Assert.Equal(2.5f, Shader.GetGlobalFloat("_WindTurbulence"));
		Assert.Equal(wind.transform.forward, wind.direction);
	}

	[Fact]
	public void VertexPaintReloadsAFreshNamedCopyOfTheSourceMesh()
	{
		var paint = new GameObject("paint").AddComponent<VertexPaint>();
		paint.ReloadMesh();
		// With no source mesh set, ReloadMesh leaves mesh null.
		Assert.Null(paint.mesh);

		var source = new Mesh { name = "Hull" };
		source.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right };
		source.colors = new[] { Color.red, Color.red, Color.red };
		source.triangles = new[] { 0, 1, 2 };
		paint.sourceMesh = source;
		paint.ReloadMesh();
		Mesh first = paint.mesh;
		Assert.NotSame(source, first);
		Assert.Equal("Hull (Vertex Painted)", first.name);
		Assert.Equal(source.vertices, first.vertices);
		Assert.Equal(new[] { 0, 1, 2 }, first.triangles);
		// The copy also becomes the MeshFilter's shared mesh.
		Assert.Same(first, paint.GetComponent<MeshFilter>().sharedMesh);

		paint.ReloadMesh();
		// Reloading destroys the previous copy: Unity's == reports a destroyed object as null,
		// while the reference still differs from the new mesh.
		Assert.True(first == null);
		Assert.NotSame(first, paint.mesh);
	}

	[Flags]
	enum Parts { None = 0, Wing = 1, Tail = 2, Body = 4, WingAndTail = 3 }

	[Fact]
	public void HasFlagNeedsEveryBitOfADeclaredMember()
	{
		// HasFlag is true for single bits and for a declared combination that is present, and None
		// always passes. A value that is no declared member throws ArgumentException, and null
		// gives false.
		Enum both = Parts.Wing | Parts.Tail;
		Assert.True(AMExtensions.HasFlag(both, Parts.Wing));
		Assert.True(AMExtensions.HasFlag(both, Parts.WingAndTail));
		Assert.False(AMExtensions.HasFlag(both, Parts.Body));
		Assert.True(AMExtensions.HasFlag(Parts.Body, Parts.None));
		Assert.Throws<ArgumentException>(() => AMExtensions.HasFlag(both, Parts.Wing | Parts.Body));
		Assert.False(AMExtensions.HasFlag(null, Parts.Wing));
	}

	[Fact]
	public void PitchTurnsUpOrDownAndYawTurnsAside()
	{
		// Pitch(90) matches PitchDown90 and Yaw(-90) matches YawLeft90, each within 1e-4.
		Assert.InRange((Vector3.forward.Pitch(90) - Vector3.forward.PitchDown90()).magnitude, 0f, 1e-4f);
		Assert.InRange((Vector3.forward.Yaw(-90) - Vector3.forward.YawLeft90()).magnitude, 0f, 1e-4f);
	}

	[Fact]
	public void ListHelpersWrapAndShuffleKeepsItems()
	{
		var list = new List<int> { 10, 20, 30, 40 };
		// NextWrapped returns the item after the index, wrapping 3 to 0. PrevWrapped(0) wraps to
		// index 3 and also outputs that index.
		Assert.Equal(10, list.NextWrapped(3));
		Assert.Equal(30, list.NextWrapped(1));
		Assert.Equal(40, list.PrevWrapped(0, out int prev));
		Assert.Equal(3, prev);

		var shuffled = Enumerable.Range(0, 20).ToList();
		shuffled.Shuffle();
		// Shuffle keeps every element exactly once, so sorting restores 0 to 19.
		Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(i => i));
		// 1 of 4 gives 0.25.
		Assert.Equal(0.25f, 1.PercentageOf(4));
	}

	[Fact]
	public void RangesExcludeIntMaxAndTimeOfIsUnclamped()
	{
		var ints = new IntRange(0, 3);
		var seen = new HashSet<int>();
		// 300 draws from IntRange(0, 3) yield 0, 1 and 2 but never 3, so the upper bound is
		// excluded.
		for (int i = 0; i < 300; i++) seen.Add(ints.Random());
		Assert.Equal(new HashSet<int> { 0, 1, 2 }, seen);

		var floats = new FloatRange(2, 6);
		// TimeOf is unclamped, so 8 in the range 2 to 6 gives (8 - 2) / 4 = 1.5. Lerp(1.5) returns
		// the end value 6, and Clamp(-1) returns the start value 2.
		Assert.Equal(1.5f, floats.TimeOf(8));
		Assert.Equal(6f, floats.Lerp(1.5f));
		Assert.Equal(2f, floats.Clamp(-1));
	}
}
