using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a named notification to every live observer of that name, as a message of the same name
/// that carries a Notification (a method without a parameter gets nothing).
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Destroyed observers compare equal to null and are dropped.
        list.RemoveAll(observer => observer == null);
        Notification note = new Notification(sender, name);
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component sender, string name)
        {
            this.sender = sender;
            this.name = name;
        }
    }
}
