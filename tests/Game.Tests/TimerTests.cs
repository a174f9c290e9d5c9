/*
 * Steps simulated frames to check that timers fire by delegate, by method name and by setting a
 * member after a scaled delay. It also checks that dispatch reaches every listener, whatever
 * priority key it was added with.
 */
using com.branevia.events;
using com.branevia.system;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests
{
	class Target
	{
		public int calls;
		public float alpha = -1f;
		private void Ping() { calls++; }
	}

	[Fact]
	public void TimersFireOnScaledTimeByDelegateMethodNameAndAttribute()
	{
		Frames.Load();
		Target t = new Target();
		int fired = 0;
		// At 0.5 time scale, the 0.5 s timers must not fire by frame 55 but must fire by frame 65;
		// the scale is static, so it is restored at the end.
		Time.timeScale = 0.5f;
		Timer.TimedFunction(0.5f, delegate { fired++; });
		Timer.TimedFunction(0.5f, t, "Ping");
		Timer.TimedAttrib(0.5f, t, "alpha", 1);
		Frames.Step(55);
		Assert.Equal(0, fired);
		Frames.Step(10);
		Assert.Equal(1, fired);
		Assert.Equal(1, t.calls);
		Assert.Equal(1f, t.alpha);
		Time.timeScale = 1f;
	}

	[Fact]
	public void DispatchReachesEveryListenerWhateverItsPriority()
	{
		EventDispatcher dispatcher = new EventDispatcher();
		List<int> heard = new List<int>();
		BaseEventHandler low = delegate { heard.Add(0); };
		dispatcher.AddListener(0, low);
		dispatcher.AddListener((int)AutoGameTypes.PAUSE, delegate { heard.Add(1); });
		dispatcher.AddListener(5, delegate { heard.Add(5); });
		dispatcher.Dispatch(new BaseEvent(BaseEventType.PERFORM));
		// Listeners are heard in the order 5, 0, then the PAUSE-keyed one, and none of them
		// matches the PERFORM event type.
		Assert.Equal(new[] { 5, 0, 1 }, heard);

		heard.Clear();
		dispatcher.RemoveListener(0, low);
		dispatcher.Dispatch(new BaseEvent());
		Assert.Equal(new[] { 5, 1 }, heard);
	}
}
