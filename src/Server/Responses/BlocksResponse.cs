/// <summary>
/// Building blocks and their groups.
/// </summary>
public class BlocksResponse
{
	/// <summary>
	/// A block or a block group, with the player's available count where the list is the player's.
	/// </summary>
	public class BlockRecord
	{
		public class Content
		{
			public Text en;
		}

		public class Text
		{
			public string title;
			public string desc;
		}

		public string id;
		public Content content;
		public string group;
		public int ff_unlock;
		public int ff_grant;
		public int sort;
		public int Available;
	}

	public BlockRecord[] blocks;
	public BlockRecord[] groups;
}
