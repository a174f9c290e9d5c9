using com.branevia.events;
using com.branevia.input;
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
	public void TimerAddedFromACallbackFiresLater()
	{
		Frames.Load();
		List<string> order = new List<string>();
		Timer.TimedFunction(0.1f, delegate
		{
			order.Add("first");
			Timer.TimedFunction(0.1f, delegate { order.Add("second"); });
		});
		Frames.Step(8);
		Assert.Equal(new[] { "first" }, order);
		Frames.Step(8);
		Assert.Equal(new[] { "first", "second" }, order);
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
		Assert.Equal(new[] { 5, 0, 1 }, heard);

		heard.Clear();
		dispatcher.RemoveListener(5, low);
		dispatcher.RemoveListener(0, low);
		dispatcher.Dispatch(new BaseEvent());
		Assert.Equal(new[] { 5, 1 }, heard);
	}

	[Fact]
	public void InputLogSendsDownHoldAndUpThroughTheFramework()
	{
		Frames.Load();
		InputLog<string> log = new InputLog<string>("attack_1");
		List<InputLogEventType> heard = new List<InputLogEventType>();
		InputLogEventHandler<string> handler = ev => heard.Add(ev.type);
		log.AddListener(InputLogEventType.inputDown, handler);
		log.AddListener(InputLogEventType.inputHold, handler);
		log.AddListener(InputLogEventType.inputUp, handler);
		Engine.SetButton("attack_1", true);
		Frames.Step(3);
		Engine.SetButton("attack_1", false);
		Frames.Step(2);
		Assert.Equal(new[] { InputLogEventType.inputDown, InputLogEventType.inputHold, InputLogEventType.inputHold, InputLogEventType.inputUp }, heard);
		Assert.Equal(3f / 60f, log.hitTime, 3);
		Assert.StartsWith("attack_1> ", log.ToString());
	}
}
