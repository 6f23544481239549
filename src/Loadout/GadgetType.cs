/*
 * Gadget kinds; count equals the four real kinds, and invalid shares that value.
 */
namespace Loadout
{
    public enum GadgetType
    {
        rocketLauncher, potatoGun, zapGun, melee, count, invalid = count
    }
}
