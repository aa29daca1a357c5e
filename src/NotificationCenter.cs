using System;
using System.Collections.Generic;

/// <summary>
/// Observers by notification name: a handler added for a sender hears only that sender, one added
/// without a sender hears every poster of the name.
/// </summary>
public class NotificationCenter
{
	public static readonly NotificationCenter instance = new NotificationCenter();

	private readonly Dictionary<string, Dictionary<object, List<Action<object, object>>>> table =
		new Dictionary<string, Dictionary<object, List<Action<object, object>>>>();

	private static readonly object AnySender = new object();

	public void AddObserver(Action<object, object> handler, string notificationName)
	{
		AddObserver(handler, notificationName, null);
	}

	public void AddObserver(Action<object, object> handler, string notificationName, object sender)
	{
		if (!table.TryGetValue(notificationName, out var senders))
			table[notificationName] = senders = new Dictionary<object, List<Action<object, object>>>();
		object key = sender ?? AnySender;
		if (!senders.TryGetValue(key, out var handlers))
			senders[key] = handlers = new List<Action<object, object>>();
		if (!handlers.Contains(handler))
			handlers.Add(handler);
	}

	public void RemoveObserver(Action<object, object> handler, string notificationName)
	{
		RemoveObserver(handler, notificationName, null);
	}

	public void RemoveObserver(Action<object, object> handler, string notificationName, object sender)
	{
		if (table.TryGetValue(notificationName, out var senders) && senders.TryGetValue(sender ?? AnySender, out var handlers))
			handlers.Remove(handler);
	}

	public void PostNotification(string notificationName, object sender)
	{
		PostNotification(notificationName, sender, null);
	}

	/// <summary>
	/// Handlers run in the order they were added; one added or removed while posting takes effect
	/// from the next post.
	/// </summary>
	public void PostNotification(string notificationName, object sender, object e)
	{
		if (!table.TryGetValue(notificationName, out var senders))
			return;
		var calls = new List<Action<object, object>>();
		if (sender != null && senders.TryGetValue(sender, out var own))
			calls.AddRange(own);
		if (senders.TryGetValue(AnySender, out var any))
			calls.AddRange(any);
		foreach (var handler in calls)
			handler(sender, e);
	}
}
