/*
 * Holds device settings in one shared static instance and stores it as XML in the state folder
 * under the application's startup path. LoadFromFile replaces the shared instance and falls back
 * to defaults when no file exists. SaveToFile writes the current shared instance and overwrites
 * any earlier file.
 */
using System;

namespace GalnoNex.DalvaTor
{
  [Serializable]
  public class DeviceSettings
  {
    /// <summary>
    /// LoadFromFile assigns a new object here, so a reference held from before a load keeps the old
    /// values.
    /// </summary>
    public static DeviceSettings StaticSettings = new DeviceSettings();
    public int LastCOM;

    public int MinAddress = 8;
    public int MaxAddress = 79;
    public int MaxGas = 50;
    public int Timeout = 300;

    public static void SaveToFile()
    {
      System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DeviceSettings));
      string filename = System.Windows.Forms.Application.StartupPath + "\\state\\device_configuration.xml";
      using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filename, false))
      {
        serializer.Serialize(writer, DeviceSettings.StaticSettings);
      }
    }

    public static void LoadFromFile()
    {
      System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DeviceSettings));
      string filename = System.Windows.Forms.Application.StartupPath + "\\state\\device_configuration.xml";
      // The reset comes first, so a missing file gives the defaults set on the fields.
      DeviceSettings.StaticSettings = new DeviceSettings();
      if (System.IO.File.Exists(filename))
      {
        using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
        {
          DeviceSettings.StaticSettings = (DeviceSettings)serializer.Deserialize(reader);
        }
      }
    }
  }
}
