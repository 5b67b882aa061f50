/*
 * The two licence kinds an InternalLicense's Type can hold.
 */
namespace GalnoNex.Infrastructure.Interface.Services
{
    public enum LicenseType
    {
        Evaluation,
        Full
    }
}
