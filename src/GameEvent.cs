/// <summary>
/// Carries the tag that picks which registered listeners a dispatch calls.
/// </summary>
public class GameEvent
{
	public string Tag;

	public GameEvent(string tag)
	{
		Tag = tag;
	}
}
