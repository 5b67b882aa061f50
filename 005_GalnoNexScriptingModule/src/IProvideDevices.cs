using GalnoNex.Infrastructure.Interface;

namespace GalnoNex.ScriptingModule
{
    public interface IProvideDevices
    {
        IDevice GetDevice(int comPort, string identifier);
    }
}
