// Stand-in for Room (Photon PUN Classic): the room the client is in.
public class Room : RoomInfo
{
    public Room(string name)
    {
        Name = name;
    }
}
