/// <summary>
/// The kinds of things the player keeps in an inventory.
/// </summary>
public enum InventoryType
{
	Currency,
	Gadgets,
	Gizmos
}
