using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace GalnoNex.Infrastructure.Interface.Services
{
    /// <summary>Reads and checks the licence file license.fvl in the program folder (a BinaryFormatter-serialized InternalLicense).</summary>
    public static class LicensingService
    {
        private static string LicenseFile => Path.Combine(Application.StartupPath, "license.fvl");

        /// <summary>True for an unexpired licence; otherwise tells the user why and returns false.</summary>
        public static bool CheckLicense()
        {
            InternalLicense license;
            try
            {
                license = RetrieveLicense();
            }
            catch (Exception e)
            {
                return Refuse("The license file could not be read: " + e.Message);
            }
            if (license == null)
                return Refuse("No license was found. Install one by starting GalnoNex with -l<license file>.");
            if (license.Expiration < DateTime.Now)
                return Refuse("The license expired on " + license.Expiration.ToString("d") + ".");
            return true;
        }

        private static bool Refuse(string why)
        {
            Trace.WriteLine(why);
            MessageBox.Show(why, "GalnoNex");
            return false;
        }

        /// <summary>The installed licence, or null when there is none; throws when the file is unreadable.</summary>
        public static InternalLicense RetrieveLicense()
        {
            if (!File.Exists(LicenseFile)) return null;
            using (FileStream fs = new FileStream(LicenseFile, FileMode.Open, FileAccess.Read))
                return (InternalLicense)new BinaryFormatter().Deserialize(fs);
        }
    }
}
