/// <summary>
/// The vending machine window, where the player spends battery charges.
/// </summary>
public class VendingMachineMenu : SingleWindow<VendingMachineMenu>
{
}
