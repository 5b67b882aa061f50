/*
 * Two remote roles as int values: Server is 0, Client is 1.
 */
namespace GalnoNex.Infrastructure.Shell
{
    public enum RemoteMode : int
    {
        Server = 0, Client = 1
    }
}
