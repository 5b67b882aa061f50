/*
 * Re-declares the shared device-provider interface here, adding no members.
 */
using GalnoNex.Infrastructure.Interface;

namespace GalnoNex.ScriptingModule
{
    public interface IProvideDevices : GalnoNex.Infrastructure.Interface.IProvideDevices
    {
    }
}
