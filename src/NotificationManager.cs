using System;

/// <summary>
/// Local notifications for Lua. The device's side is the INotification that this platform makes;
/// one instance lives until Dispose.
/// </summary>
public class NotificationManager
{
	private static NotificationManager instance;
	private INotification notification;

	private NotificationManager()
	{
		// A desktop player has no notification plugin of the game's own: the device's
		// service takes the calls.
		notification = new Notifications.DeviceNotifications();
	}

	public static NotificationManager Instance()
	{
		if (instance == null)
		{
			instance = new NotificationManager();
		}
		return instance;
	}

	/// <summary>
	/// Fires at triggerTime; repeat and cricleTime go to the device as given, and the title also
	/// names it. The same id replaces an earlier entry.
	/// </summary>
	public void registerNF(int id, string title, string content, DateTime triggerTime, bool repeat, int cricleTime)
	{
		notification.Register(id, title, title, content, triggerTime, repeat, cricleTime);
	}

	/// <summary>
	/// As registerNF, with the fire time given in seconds from now.
	/// </summary>
	public void registerNotification(int id, string title, string content, double delay, bool repeat, int cricleTime)
	{
		registerNF(id, title, content, DateTime.Now.AddSeconds(delay), repeat, cricleTime);
	}

	public void Unregister(int id)
	{
		notification.Unregister(id);
	}

	public void ClearAll()
	{
		notification.ClearAll();
	}

	/// <summary>
	/// Lets go of the device's side; the next Instance() makes a new manager.
	/// </summary>
	public void Dispose()
	{
		notification.Dispose();
		instance = null;
	}
}
