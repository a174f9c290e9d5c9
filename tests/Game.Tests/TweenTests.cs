/*
 * Steps simulated frames to check that tweens can be chained on one private member, cancelled,
 * finished early, and advanced only once per frame.
 */
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using Xunit;

public class TweenTests
{
	class Target
	{
		float _value;
		/// <summary>
		/// Private, as the game's tweened wrappers are.
		/// </summary>
		private float value { get { return _value; } set { _value = value; } }
		public float Value { get { return _value; } }
		public float other;
	}

	[Fact]
	public void ChainOnOneMemberStartsWhereThePreviousEndedAndTakesInts()
	{
		Frames.Load();
		Target t = new Target();
		// The second tween waits 0.5 s and then runs from 2, where the first ended, back to 1; the
		// int targets must be accepted too.
		ByteTween.Add(t, "value", 2, 0.5f, 0, LinearEase.Ease);
		ByteTween.Add(t, "value", 1, 0.5f, 0.5f, LinearEase.Ease);
		Frames.Step(15);
		// Fifteen frames reach the halfway value of 1, and thirty reach 2.
		Assert.Equal(1f, t.Value, 2);
		Frames.Step(15);
		Assert.Equal(2f, t.Value, 2);
		Frames.Step(15);
		// Halfway through the second tween, the value is 1.5.
		Assert.Equal(1.5f, t.Value, 1);
		Frames.Step(20);
		Assert.Equal(1f, t.Value);
	}

	[Fact]
	public void CancelStopsAndFinishJumpsEvenAWaitingTween()
	{
		Frames.Load();
		Target t = new Target();
		ByteTween.Add(t, "value", 10f, 1f, 0, LinearEase.Ease);
		ByteTween.Add(t, "other", 10f, 1f, 0, LinearEase.Ease);
		Frames.Step(30);
		ByteTween.Cancel(t, "other");
		float other = t.other;
		Frames.Step(10);
		Assert.Equal(other, t.other);
		Assert.True(t.Value > 5f);
		ByteTween.Cancel(t);
		float value = t.Value;
		Frames.Step(10);
		Assert.Equal(value, t.Value);

		// A 5 s delay still ends at -3 right after Finish, and 400 later frames leave the hand-set
		// 7 untouched, so the finished tween no longer writes.
		ByteTween.Add(t, "other", -3f, 1f, 5f, LinearEase.Ease);
		ByteTween.Finish(t, "other");
		Assert.Equal(-3f, t.other);
		t.other = 7f;
		Frames.Step(400);
		Assert.Equal(7f, t.other);
	}

	[Fact]
	public void AdvancesOncePerFrameAndCompletesOnce()
	{
		Frames.Load();
		Target t = new Target();
		int completes = 0, ends = 0;
		Tween tween = ByteTween.Add(t, "other", 1f, 0.5f, 0, LinearEase.Ease);
		tween.AddListener(TweenEventType.COMPLETE, delegate { completes++; });
		tween.AddListener(TweenEventType.UPDATE_END, delegate { ends++; });
		Frames.Step(6);
		// 0.2 is what six frames alone give, so extra Update calls within the same frame add
		// nothing.
		ByteTween.Update();
		ByteTween.Update();
		Assert.Equal(0.2f, t.other, 3);
		Frames.Step(60);
		// Sixty more frames end the tween, and each listener fires exactly once.
		Assert.Equal(1, completes);
		Assert.Equal(1, ends);
	}
}
