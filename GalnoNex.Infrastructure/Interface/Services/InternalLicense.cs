using System;

namespace GalnoNex.Infrastructure.Interface.Services
{
    /// <summary>The licence read from license.fvl (kept in the root state as "License").</summary>
    [Serializable]
    public class InternalLicense
    {
        public LicenseType Type { get; set; }

        public DateTime Expiration { get; set; }

        public string Owner { get; set; }
    }
}
