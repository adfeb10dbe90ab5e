using System.Linq;
using UnityEngine;
using Xunit;

public class TriangulatorTests
{
	/// <summary>
	/// Sums the absolute cross-product halves, so each triangle counts positively whatever its
	/// winding; e.g. (0,0),(1,0),(1,1) gives |1·1−0·1|/2 = 0.5.
	/// </summary>
	static float Area(Vector2[] p, int[] tri)
	{
		float sum = 0f;
		for (int i = 0; i < tri.Length; i += 3)
		{
			Vector2 a = p[tri[i]], b = p[tri[i + 1]], c = p[tri[i + 2]];
			sum += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2f;
		}
		return sum;
	}

	[Fact]
	public void SquareBecomesTwoTrianglesCoveringIt()
	{
		Vector2[] square = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		int[] tri = new Triangulator(square).Triangulate();
		// Six indices mean two triangles, and their areas must add to exactly the unit square's 1.
		Assert.Equal(6, tri.Length);
		Assert.Equal(1f, Area(square, tri), 3);
	}

	[Fact]
	public void ConcavePolygonIsCoveredWithoutTheNotch()
	{
		// An L shape of area 3, listed clockwise so the reversed order is used.
		Vector2[] l = { new Vector2(0, 0), new Vector2(0, 2), new Vector2(1, 2), new Vector2(1, 1), new Vector2(2, 1), new Vector2(2, 0) };
		int[] tri = new Triangulator(l).Triangulate();
		// Six vertices should yield four triangles; total area 3 rather than 4 shows the notch
		// stays uncovered.
		Assert.Equal(12, tri.Length);
		Assert.Equal(3f, Area(l, tri), 3);
		// Only two points cannot form a triangle, so an empty index array is expected.
		Assert.Empty(new Triangulator(l.Take(2).ToArray()).Triangulate());
	}
}
