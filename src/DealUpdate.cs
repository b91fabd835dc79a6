using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs callbacks from one Update: the onUpDate list every frame, and each schedule every time
/// its interval has passed, until stopSchedule is called with the key addSchedule gave.
/// </summary>
public class DealUpdate : MonoBehaviour
{
	public class UpdateData
	{
		public float time;
		public float passTime;
		public EventDelegate.Callback callBack;
	}

	public List<EventDelegate> onUpDate = new List<EventDelegate>();
	public Dictionary<int, UpdateData> dic = new Dictionary<int, UpdateData>();
	private int lastKey = 0;

	public int addSchedule(float time, EventDelegate.Callback cb)
	{
		UpdateData data = new UpdateData();
		data.time = time;
		data.callBack = cb;
		dic.Add(++lastKey, data);
		return lastKey;
	}

	public void stopSchedule(int key)
	{
		dic.Remove(key);
	}

	void Update()
	{
		EventDelegate.Execute(onUpDate);
		// A callback may stop schedules, its own included, so the keys are copied first.
		foreach (int key in new List<int>(dic.Keys))
		{
			UpdateData data;
			if (!dic.TryGetValue(key, out data))
			{
				continue;
			}
			data.passTime += Time.deltaTime;
			if (data.passTime >= data.time)
			{
				data.passTime -= data.time;
				data.callBack();
			}
		}
	}
}
