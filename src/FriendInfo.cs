/*
 * Holds one friend's online state; its setters are limited to this assembly and to subclasses.
 */
using System;


public class FriendInfo
{
    [Obsolete("Use UserId.")]
    public string Name { get { return this.UserId; }  }
    public string UserId { get; protected internal set; }
    public bool IsOnline { get; protected internal set; }
    public string Room { get; protected internal set; }
    public bool IsInRoom { get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); } }

    public override string ToString()
    {
        // Online with a room reads as playing, and online without a room reads as on master.
        return string.Format("{0}\t is: {1}", this.UserId, !IsOnline ? "offline" : IsInRoom ? "playing" : "on master");
    }
}
