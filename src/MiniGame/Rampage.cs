using System;
using System.Collections.Generic;

namespace MiniGame
{
	/// <summary>
	/// The rampage mini-game: players destroy blocks, and each player's blocks destroyed are counted.
	/// </summary>
	public class Rampage : SingleMonoBehaviour<Rampage>
	{
		/// <summary>
		/// Called with the player each time a block is destroyed in the rampage.
		/// </summary>
		public static Action<PlayerCharacter> onBlockDestroyed;

		readonly Dictionary<PlayerCharacter, int> blocksDestroyed = new Dictionary<PlayerCharacter, int>();

		/// <summary>
		/// Counts a block destroyed by the player, then tells the listeners.
		/// </summary>
		public void BlockDestroyed(PlayerCharacter playerCharacter)
		{
			blocksDestroyed[playerCharacter] = GetBlocksDestroyed(playerCharacter) + 1;
			onBlockDestroyed?.Invoke(playerCharacter);
		}

		public int GetBlocksDestroyed(PlayerCharacter playerCharacter)
		{
			return blocksDestroyed.TryGetValue(playerCharacter, out int count) ? count : 0;
		}
	}
}
