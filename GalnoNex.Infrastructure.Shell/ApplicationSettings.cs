/*
 * Keeps process-wide settings in one static instance; LoadFromFile replaces it with the contents
 * of state\application_settings.xml in the startup folder, read by XmlSerializer, or with defaults
 * when that file is absent.
 */
using System;

namespace GalnoNex.Infrastructure.Shell
{
  [Serializable]
  public class ApplicationSettings
  {
    public static ApplicationSettings StaticSettings = new ApplicationSettings();

    public bool ViewTrace;

    public static void LoadFromFile()
    {
      System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ApplicationSettings));
      string filename = System.Windows.Forms.Application.StartupPath + "\\state\\application_settings.xml";
      // Reset first, so a missing file leaves ViewTrace false.
      ApplicationSettings.StaticSettings = new ApplicationSettings();
      if (System.IO.File.Exists(filename))
      {
        using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
        {
          ApplicationSettings.StaticSettings = (ApplicationSettings)serializer.Deserialize(reader);
        }
      }
    }
  }
}
