using System.Collections.Generic;

/// <summary>
/// The store's products; KeyToDlc finds the DLC that a store product id buys.
/// </summary>
public class SkuData
{
	public static Dictionary<string, DlcRecord> KeyToDlc = new Dictionary<string, DlcRecord>();
}
