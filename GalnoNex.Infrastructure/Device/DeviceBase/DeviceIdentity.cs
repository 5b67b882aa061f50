namespace GalnoNex.Infrastructure.Device.DeviceBase
{
    /// <summary>How a device on a port is named across the program: "MFC1@COM3".</summary>
    public static class DeviceIdentity
    {
        public static string WorkItemIdentifier(string deviceIdentifier, int comPort)
        {
            return deviceIdentifier + "@COM" + comPort;
        }
    }
}
