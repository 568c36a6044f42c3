/*
 * Tests the dispatcher's registration rules: a repeated add of one handler to a tag is ignored,
 * handlers run in registration order for their own tag only, and adds or removes made by a handler
 * while dispatching take effect only on later dispatches. Each test collects handler calls into
 * log as name:sender:tag strings and compares the whole sequence.
 */
using System.Collections.Generic;
using Xunit;

public class GameEventDispatcherTests
{
	/// <summary>
	/// xUnit creates a fresh instance per test, so log starts empty; each test also uses its own
	/// tags so handlers registered by other tests never write here.
	/// </summary>
	private List<string> log = new List<string>();

	private OnGameEvent record(string name)
	{
		return (sender, evt) => log.Add(name + ":" + sender + ":" + evt.Tag);
	}

	[Fact]
	public void addListenerKeepsSameHandlerOncePerTag()
	{
		var a = record("a");
		GameEventDispatcher.addListener("add", a);
		GameEventDispatcher.addListener("add", a);
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("add"));
		Assert.Equal(new[] { "a:s:add" }, log);
	}

	[Fact]
	public void dispatchCallsOnlyTheTagsHandlersInOrder()
	{
		GameEventDispatcher.addListener("order", record("a"));
		GameEventDispatcher.addListener("other", record("x"));
		GameEventDispatcher.addListener("order", record("b"));
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("order"));
		// The assertion expects this null event to add nothing to log.
		GameEventDispatcher.dispatcherEvent("s", null);
		Assert.Equal(new[] { "a:s:order", "b:s:order" }, log);
	}

	[Fact]
	public void handlerAddedDuringDispatchRunsOnNextEvent()
	{
		// The handler registers another for its own tag; the test expects the new one to be
		// skipped in the current dispatch.
		GameEventDispatcher.addListener("late", (sender, evt) => GameEventDispatcher.addListener("late", record("b")));
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("late"));
		Assert.Empty(log);
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("late"));
		Assert.Equal(new[] { "b:s:late" }, log);
	}

	[Fact]
	public void removeListenerStopsHandler()
	{
		var a = record("a");
		GameEventDispatcher.addListener("remove", a);
		GameEventDispatcher.removeListener("remove", a);
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("remove"));
		Assert.Empty(log);
	}

	[Fact]
	public void removalDuringDispatchIsAppliedAfterEveryHandlerRan()
	{
		var b = record("b");
		GameEventDispatcher.addListener("defer", (sender, evt) => GameEventDispatcher.removeListener("defer", b));
		GameEventDispatcher.addListener("defer", b);
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("defer"));
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("defer"));
		Assert.Equal(new[] { "b:s:defer" }, log);

		var a = record("a");
		// The removal of a happens inside a nested dispatch of inner, yet a still runs for this
		// outer event and is gone by the next one.
		GameEventDispatcher.addListener("outer", (sender, evt) => GameEventDispatcher.dispatcherEvent(sender, new GameEvent("inner")));
		GameEventDispatcher.addListener("inner", (sender, evt) => GameEventDispatcher.removeListener("outer", a));
		GameEventDispatcher.addListener("outer", a);
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("outer"));
		GameEventDispatcher.dispatcherEvent("s", new GameEvent("outer"));
		Assert.Equal(new[] { "b:s:defer", "a:s:outer" }, log);
	}
}
