// Stand-in for RoomInfo (Photon PUN Classic): what is known of a room, its custom properties included.
using System.Collections;

public class RoomInfo
{
    public string Name { get; set; }

    public int PlayerCount { get; set; }

    public bool IsOpen { get; set; } = true;

    public Hashtable CustomProperties { get; } = new Hashtable();
}
