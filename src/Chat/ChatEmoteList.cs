/// <summary>
/// The chat's emoji buttons.
/// </summary>
public class ChatEmoteList : EmojiButtonList<ChatEmoteList>
{
}
