/*
 * Names a bit's two states, whose integer values cast directly to 1 and 0.
 */
namespace GalnoNex.DalvaTor.Resources
{
    public enum BitState
    {
        On = 1,
        Off = 0
    };
}
