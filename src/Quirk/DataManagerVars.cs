/*
 * String constants for dye tags and avatar categories, arrays listing them, and a mapping from an
 * avatar category string to a DollParts slot.
 */
using UnityEngine;

namespace Quirk
{
	public static class Dye
	{
		public static class Tag
		{
			public static string skin = "skin";
			public static string hair = "hair";
		}

        public static string section = "dye";

        /// <summary>
        /// Built from the tag values when the type initializes, in the order skin then hair.
        /// </summary>
        public static string[] tags = new string[2] { Tag.skin, Dye.Tag.hair };
	}

	public static class Avatar
	{
		public static class Category
		{
			public const string none = "none";
			public const string body = "body";
			public const string hat = "hat";
			public const string face = "face";
			public const string shoe = "shoe";
			public const string top = "top";
			public const string bottom = "bottom";
			public const string accessory = "accessory";
			public const string backpack = "backpack";
			public const string hair = "hair";
			public const string facialHair = "facialHair";
			public const string hands = "hands";
			public const string jewelry = "jewelry";
			public const string dress = "dress";
		}
		public static string section = "avatar";
		/// <summary>
		/// Lists all fourteen categories in declaration order, including "none" and "body", which
		/// CategoryToPart does not map.
		/// </summary>
		public static string[] categories = new string[14] { Avatar.Category.none, Avatar.Category.body, Avatar.Category.hat, Avatar.Category.face, Avatar.Category.shoe, Avatar.Category.top, Avatar.Category.bottom, Avatar.Category.accessory, Avatar.Category.backpack, Avatar.Category.hair, Avatar.Category.facialHair, Avatar.Category.hands, Avatar.Category.jewelry, Avatar.Category.dress };

		/// <summary>
		/// Matches with case-sensitive ordinal string.Equals, and a null category throws; "top" and
		/// "dress" both map to Torso, "accessory" to Accessory1 and "jewelry" to Accessory2.
		/// </summary>
		public static DollParts CategoryToPart(string category)
        {
			if (category.Equals(Category.hat))
				return DollParts.Hat;
			else if (category.Equals(Category.face))
				return DollParts.Face;
			else if (category.Equals(Category.shoe))
				return DollParts.Feet;
			else if (category.Equals(Category.top))
				return DollParts.Torso;
			else if (category.Equals(Category.bottom))
				return DollParts.Pants;
			else if (category.Equals(Category.accessory))
				return DollParts.Accessory1;
			else if (category.Equals(Category.backpack))
				return DollParts.Backpack;
			else if (category.Equals(Category.hair))
				return DollParts.Hair;
			else if (category.Equals(Category.facialHair))
				return DollParts.FacialHair;
			else if (category.Equals(Category.hands))
				return DollParts.Hands;
			else if (category.Equals(Category.jewelry))
				return DollParts.Accessory2;
			else if (category.Equals(Category.dress))
				return DollParts.Torso;

			// Any unmatched string, such as "none", "body" or "Hat" with a capital letter, logs a
			// warning and falls back to Accessory1.
			Debug.LogWarning("Doll part not found for category: " + category);
			return DollParts.Accessory1;
		}
	}
}
