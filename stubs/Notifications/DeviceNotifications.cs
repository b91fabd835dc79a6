// Stand-in for the device's local notifications (the scheduler of a phone's system that shows
// an app's notification at its time): it records what is scheduled and shows nothing.
using System;
using System.Collections.Generic;

namespace Notifications
{
    public class DeviceNotifications : INotification
    {
        public class Entry
        {
            public int id;
            public string name;
            public string title;
            public string content;
            public DateTime triggerTime;
            public bool repeat;
            public int cricleTime;
        }

        // What the device holds, by id; it outlives the app's handle, as on a device.
        public static readonly SortedDictionary<int, Entry> scheduled = new SortedDictionary<int, Entry>();

        public void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat, int cricleTime)
        {
            scheduled[id] = new Entry { id = id, name = name, title = title, content = content,
                triggerTime = triggerTime, repeat = repeat, cricleTime = cricleTime };
        }

        public void Unregister(int id)
        {
            scheduled.Remove(id);
        }

        public void ClearAll()
        {
            scheduled.Clear();
        }

        public void Dispose()
        {
        }
    }
}
