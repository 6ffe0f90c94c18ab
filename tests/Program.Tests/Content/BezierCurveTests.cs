using UnityEngine;
using Xunit;

namespace Program.Tests.Content
{
	public class BezierCurveTests
	{
		[Fact]
		public void CurvePointsRunFromTheStartToTheEndThroughTheControlPointsHull()
		{
			Vector2 start = new Vector2(0f, 0f), end = new Vector2(10f, 0f);
			BezierCurve curve = new BezierCurve(start, new Vector2(0f, 10f), new Vector2(10f, 10f), end);

			Assert.True(curve.points.Length > 10);
			Assert.Equal(start, curve.Get(0f));
			Assert.True(Vector2.Distance(end, curve.Get(1f)) < 0.5f);
			Assert.InRange(curve.points[curve.points.Length / 2].y, 7.3f, 7.6f);
		}
	}
}
