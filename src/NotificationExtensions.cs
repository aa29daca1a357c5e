/*
 * Extension methods that let any object post to, or subscribe through, the shared
 * NotificationCenter.instance hub by notification name. Posting passes the calling object as the
 * sender, with an optional argument. Adding and removing observers ignore the calling object and
 * forward the handler, the name and the optional sender filter unchanged.
 */
using System;
using UnityEngine;

	public static class NotificationExtensions
	{
		public static void PostNotification(this object obj, string notificationName)
		{
			NotificationCenter.instance.PostNotification(notificationName, obj);
		}

		public static void PostNotification(this object obj, string notificationName, object e)
		{
			NotificationCenter.instance.PostNotification(notificationName, obj, e);
		}

		public static void AddObserver(this object obj, Action<object, object> handler, string notificationName)
		{
			NotificationCenter.instance.AddObserver(handler, notificationName);
		}

		public static void AddObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
		{
			NotificationCenter.instance.AddObserver(handler, notificationName, sender);
		}

		public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName)
		{
			NotificationCenter.instance.RemoveObserver(handler, notificationName);
		}

		public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
		{
			NotificationCenter.instance.RemoveObserver(handler, notificationName, sender);
		}

	}
