/*
 * Checks Mathfx's nearest-point helpers in 2D and 3D, and its Gauss falloff at the centre and at
 * the radius.
 */
using System;
using UnityEngine;
using Xunit;

public class MathfxTests {

	// The line goes on past the ends of the segment (0,0)-(2,0); the strict form stops at them.
	[Theory]
	[InlineData(5, 2)]
	[InlineData(-3, 0)]
	public void NearestPointOnTheLineAndOnTheSegment(float x, float end) {
		// From (5,1) the line gives (5,0) and the segment clamps to (2,0); from (-3,1) they give
		// (-3,0) and (0,0).
		Assert.Equal(new Vector2(x, 0), Mathfx.NearestPoint(new Vector2(0, 0), new Vector2(2, 0), new Vector2(x, 1)));
		Assert.Equal(new Vector2(end, 0), Mathfx.NearestPointStrict(new Vector2(0, 0), new Vector2(2, 0), new Vector2(x, 1)));
		Assert.Equal(new Vector3(x, 0, 0), Mathfx.NearestPoint(new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(x, 1, 1)));
		Assert.Equal(new Vector3(end, 0, 0), Mathfx.NearestPointStrict(new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(x, 1, 1)));
	}

	[Fact]
	public void GaussFalloffAtTheCentreAndAtTheRadius() {
		// With radius 4, the values at distance 0 and at distance 4 differ by exactly one power of
		// 360.
		Assert.Equal(Math.Pow(360, -0.01), Mathfx.GaussFalloff(0, 4), 5);
		Assert.Equal(Math.Pow(360, -1.01), Mathfx.GaussFalloff(4, 4), 5);
	}
}
