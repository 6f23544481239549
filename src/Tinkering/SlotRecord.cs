using System;

/// <summary>
/// A slot's definition: its id (1-4 rocket launcher, 5-8 potato gun, 9-12 zap gun, 13-15 melee),
/// its gadget and its label.
/// </summary>
[Serializable]
public class SlotRecord
{
	public int id;
	public Loadout.GadgetType gadgetType;
	public Content content;

	[Serializable]
	public class Content
	{
		public Localized en;
	}

	[Serializable]
	public class Localized
	{
		public string Label;
	}
}
