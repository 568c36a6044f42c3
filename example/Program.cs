/*
 * Registers handlers for two tags, one of which removes itself on its first call, then dispatches
 * three events so the console shows which handlers run each time.
 */
using System;

void onScore(object sender, GameEvent evt)
{
	Console.WriteLine("onScore got " + evt.Tag + " from " + sender);
}

void onFirstScore(object sender, GameEvent evt)
{
	Console.WriteLine("onFirstScore got " + evt.Tag + " from " + sender + ", unsubscribing");
	GameEventDispatcher.removeListener("score", onFirstScore);
}

GameEventDispatcher.addListener("score", onFirstScore);
GameEventDispatcher.addListener("score", onScore);
GameEventDispatcher.addListener("over", (sender, evt) => Console.WriteLine("over handler got " + evt.Tag + " from " + sender));

GameEventDispatcher.dispatcherEvent("player", new GameEvent("score"));
// onFirstScore unsubscribed itself during the previous dispatch, so this second score reaches only
// onScore.
GameEventDispatcher.dispatcherEvent("player", new GameEvent("score"));
GameEventDispatcher.dispatcherEvent("game", new GameEvent("over"));
