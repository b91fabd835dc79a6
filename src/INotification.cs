using UnityEngine;
using System;

/// <summary>
/// Extends IDisposable, so owners must call Dispose when they are finished with it.
/// </summary>
public interface INotification : IDisposable
{
	void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat, int cricleTime);
	/// <summary>
	/// Takes only the id, so the id given to Register is what later identifies the entry.
	/// </summary>
	void Unregister(int id);
	void ClearAll();
}
