using System;
using System.Collections.Generic;
using _u;
using UI.Systems.Social.Profile;
using UnityEngine;

/// <summary>
/// The player's social state kept from the backend, and the chat between players: the room chat lines and the
/// private messages.
/// </summary>
public static class SocialServer
{
	public static int[] friends = new int[0];
	public static bool isInitialized;

	/// <summary>
	/// Called with the room chat channel the player enters.
	/// </summary>
	public static Action<string> onEnterRoom;

	/// <summary>
	/// The room chat lines and the private messages read, "name: text", oldest first.
	/// </summary>
	public static readonly List<string> roomLines = new List<string>();
	public static readonly List<string> messages = new List<string>();
	private static readonly List<string> pendingMessages = new List<string>();

	/// <summary>
	/// Reads the signed-in player's friends again.
	/// </summary>
	public static void RefreshFriendsLists()
	{
		_u.Server.Send<FriendsResponse>("player/" + LoginManager.user.ugid + "/friends", response => friends = response.friends);
	}

	/// <summary>
	/// Adds the friends to the chat, so that their status updates arrive.
	/// </summary>
	public static void Initialize()
	{
		isInitialized = true;
		foreach (int friend in friends)
			ProfileData.Get(friend, profile =>
			{
				if (profile != null)
					UGenChat.instance.chatClient.AddFriends(new[] { profile.userId });
			});
	}

	/// <summary>
	/// Greets the room the player has just entered.
	/// </summary>
	public static void SendWelcomeMessage()
	{
		UGenChat.instance.chatClient.PublishMessage(UGenChat.roomChatChannel, new object[] { "Hi everyone!" });
	}

	public static void OnRoomMessage(string sender, string channel, object[] message)
	{
		string line = UGenChat.UserIdToName(sender) + ": " + message[0];
		Debug.Log(channel + " " + line);
		roomLines.Add(line);
	}

	/// <summary>
	/// Keeps a private message until the next ProcessPendingMessages reads it.
	/// </summary>
	public static void OnMessage(string sender, object[] message)
	{
		pendingMessages.Add(UGenChat.UserIdToName(sender) + ": " + message[0]);
	}

	public static void ProcessPendingMessages()
	{
		foreach (string line in pendingMessages)
		{
			Debug.Log("Message from " + line);
			messages.Add(line);
		}
		pendingMessages.Clear();
	}

	public static void ClearPendingMessages()
	{
		pendingMessages.Clear();
	}
}
