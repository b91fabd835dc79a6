/*
 * Disposable contract to register notifications by integer id, unregister one by id, or clear them
 * all.
 */
using UnityEngine;
using System;

public interface INotification : IDisposable
{
	void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat, int cricleTime);
	void Unregister(int id);
	void ClearAll();
}
