/*
 * Checks the math helpers without loading the engine scene. XColor's constructors and unclamped
 * arithmetic are covered. CatmullRom sampling is compared with the linear Spline.Sample on the
 * same points, along with projection and nearest-segment lookup, and ScoreManager's scoring and
 * stored form are also checked.
 */
using com.branevia.math;
using com.branevia.math.spline;
using UnityEngine;
using Xunit;

public class MathTests
{
	[Fact]
	public void XColorReadsArgbAndBytesAndDoesArithmetic()
	{
		// The single number is read as 0xAARRGGBB, with each byte divided by 255.
		XColor blue = new XColor(0x8016CDFF);
		Assert.Equal(0x80 / 255f, blue.a, 4);
		Assert.Equal(0x16 / 255f, blue.r, 4);
		Assert.Equal(0xCD / 255f, blue.g, 4);
		Assert.Equal(1f, blue.b, 4);
		// Three bytes give r, g and b with alpha 1, so 153/255 = 0.6.
		XColor olive = new XColor(153, 167, 116);
		Assert.Equal(1f, olive.a);
		Assert.Equal(0.6f, olive.r, 4);
		// Arithmetic is per channel and not clamped. White minus black is (1,1,1,0), halved to 0.5
		// each, and black times 2 has alpha 2, so r is 0.5 and a is 2.
		Color c = 0.5f * (XColor.white - XColor.black) + XColor.black * 2;
		Assert.Equal(0.5f, c.r, 4);
		Assert.Equal(2f, c.a, 4);
		Assert.Equal(-1f, (-XColor.white).g);
	}

	static CatmullRom<Vector3> Path()
	{
		CatmullRom<Vector3> path = new CatmullRom<Vector3>(4);
		path.Add(new Vector3(0, 0, 0));
		path.Add(new Vector3(10, 0, 0));
		path.Add(new Vector3(10, 0, 10));
		path.Add(new Vector3(20, 0, 10));
		return path;
	}

	[Fact]
	public void LinearSampleIsEvenOverThePoints()
	{
		CatmullRom<Vector3> path = Path();
		// Four points make three segments, so t 0.5 is the middle of the middle segment, (10,0,5).
		// Its derivative equals that segment's difference, (0,0,10).
		SplinePoint<Vector3> p = Spline<Vector3>.Sample(path, 0.5f);
		Assert.Equal(new Vector3(10, 0, 5), p.point);
		Assert.Equal(new Vector3(0, 0, 10), p.derivative);
		Assert.Equal(new Vector3(20, 0, 10), Spline<Vector3>.Sample(path, 1f).point);
	}

	[Fact]
	public void CatmullRomPassesThroughItsPointsAndProjects()
	{
		CatmullRom<Vector3> path = Path();
		// Thirds of t land exactly on the inner points, unlike arbitrary t, where the curve leaves
		// the straight line.
		Assert.Equal(new Vector3(10, 0, 0), path.Sample(1f / 3f).point);
		Assert.Equal(new Vector3(10, 0, 10), path.Sample(2f / 3f).point);
		Vector3 middle = path.Sample(0.5f).point;
		Assert.Equal(new Vector3(10, 0, 5), middle);
		Assert.NotEqual(Spline<Vector3>.Sample(path, 0.25f).point, path.Sample(0.25f).point);

		// (12,0,5) is nearest the curve's middle point, so projection returns it.
		SplinePoint<Vector3> projected = path.Project(new Vector3(12, 0, 5));
		Assert.Equal(middle, projected.point);

		SplineSegment<Vector3> segment = path.NearestSegment(new Vector3(15, 0, 11));
		Assert.Equal(new Vector3(10, 0, 10), segment.start);
		Assert.Equal(new Vector3(20, 0, 10), segment.end);
		// With only one point there is no segment, and the default is returned.
		Assert.Equal(default(SplineSegment<Vector2>), new CatmullRom<Vector2>(1).NearestSegment(Vector2.one));

		CatmullRom<Color> colors = new CatmullRom<Color>(3);
		colors.Add(Color.black);
		colors.Add(Color.white);
		colors.Add(Color.black);
		// Color also works as a point type: the middle of black, white, black passes through
		// white.
		Assert.Equal(1f, colors.Sample(0.5f).point.g, 4);
	}

	[Fact]
	public void ScoreIsKeptEncryptedAndRisesTenAFactor()
	{
		ScoreManager score = new ScoreManager();
		Assert.Equal(0, score.score);
		// IncreaseScore(3) adds ten per factor and returns 30.
		Assert.Equal(30, score.IncreaseScore(3));
		Assert.Equal(30, score.score);
		// The private _score string, read by reflection, must not hold the plain digits.
		string kept = (string)typeof(ScoreManager).GetField("_score", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(score);
		Assert.DoesNotContain("30", kept);
	}
}
