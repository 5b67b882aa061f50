/*
 * Stores one device's identity, measurement scales, gas support and controller settings, and turns
 * them into a model number and two readable summaries. The first letter of ModelType picks which
 * of the pressure, temperature, volume or mass containers is the device's main range, both for
 * FullModelNumber and for Range. ToString and GetInfo walk the same fields in the same order and
 * skip any scale container that is null, so they show only what has been set. Each ParamContainer
 * keeps a scale, units and a decimal count. Decimals must be assigned before Scale, because the
 * setter divides by a power of ten when the value is assigned. Gas names are kept in a list that
 * AddGas fills and ClearGas empties.
 */
using System.Collections.Generic;
using GalnoNex.Infrastructure.Interface.Measurement;

namespace GalnoNex.DalvaTor
{
  /// <summary>
  /// General information about this online device. 
  /// Storage for all kinds of properties.
  /// </summary>
  [System.Serializable]
  public class DeviceInfoContainer
  {
    /// <summary>
    /// Only the first character is read when choosing the range, so a value such as "LU" is treated
    /// like "L".
    /// </summary>
    string _modelType = "";           // Examples: M, LU, V
    string _display = "";             // Examples: 2, R

    string _manufacturer = "";
    System.DateTime _manufactureDate;

    string _serialNumber = "";
    string _calibratedBy;
    string _salesOrderNumber;

    bool _gasEnabled;
    /// <summary>
    /// Shown in the summaries as "Static (???)" until a gas name is assigned.
    /// </summary>
    string _staticGas = "???";
    bool _gasShowing;
    bool _gasSelectable;

    bool _controlEnabled = false;
    GalnoNex.Infrastructure.Interface.Measurement.ParameterType _contollerType;
    int _control_P = 0;
    int _control_D = 0;
    /// <summary>
    /// The parity of this value also selects the algorithm reported by Control_Algorithm.
    /// </summary>
    int _control_I = 0;

    int _pressureAveraging;
    int _flowAveraging;
    bool _inverseControl = false;

    /// <summary>
    /// These stay null until assigned. The summaries test them for null, while FullModelNumber
    /// relies on its catch instead.
    /// </summary>
    ParamContainer _pressure;
    ParamContainer _temperature;
    ParamContainer _volume;
    ParamContainer _mass;

    ParamContainer _total;

    List<GasEntry> _gasTable = new List<GasEntry>();

    #region public properties
    public string ModelType { get { return _modelType; } set { _modelType = value; } }
    
    public string FullModelNumber
    {
      get
      {
        // The result is ModelType, a dash, the chosen scale and units, a dash and Display. For
        // ModelType "M", mass Scale 10, Units "X" and Display "2" this gives "M-10X-2".
        string str = _modelType + "-";
        try
        {
          // An empty or null ModelType, or a null container for the chosen letter, throws and is
          // caught below. A letter not listed appends nothing, giving for example "Q--2".
          switch (_modelType.Substring(0, 1))
          {
            case "P":
              str += _pressure.Scale.ToString() + _pressure.Units;
              break;
            case "T":
              str += _temperature.Scale.ToString() + _temperature.Units;
              break;
            case "V":
              str += _volume.Scale.ToString() + _volume.Units;
              break;
            // L models share the volume container with V models.
            case "L":
              str += _volume.Scale.ToString() + _volume.Units;
              break;
            case "M":
              str += _mass.Scale.ToString() + _mass.Units;
              break;
          }
        }
        catch
        {
          // Marks the scale part as unknown but keeps the display suffix, so the property never
          // throws.
          str += "???";
        }
        str += "-" + _display;
        return str;
      }
    }
    
    public string Display { get { return _display; } set { _display = value; } }
    
    public string Manufacturer { get { return _manufacturer; } set { _manufacturer = value; } }
    public System.DateTime ManufactureDate { get { return _manufactureDate; } set { _manufactureDate = value; } }
    public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
    public string CalibratedBy { get { return _calibratedBy; } set { _calibratedBy = value; } }
    public string SalesOrderNumber { get { return _salesOrderNumber; } set { _salesOrderNumber = value; } }

    /// <summary>
    /// Indicates wether or not gasses are supported.
    /// </summary>
    public bool GasEnabled { get { return _gasEnabled; } set { _gasEnabled = value; } }
    /// <summary>
    /// Indicates wether or not the gas is shown.
    /// </summary>
    public bool GasShowing { get { return _gasShowing; } set { _gasShowing = value; } }

    public ParamContainer Range
    {
      get
      {
        // There is no catch here, unlike FullModelNumber. ModelType needs at least one character,
        // and an unknown first letter returns null, so callers must handle null.
        switch (ModelType.Substring(0, 1))
        {
          case "M":
            return _mass;
          case "V":
            return _volume;
          case "L":
            return _volume;
          case "T":
            return _temperature;
          case "P":
            return _pressure;
          default:
            return null;
        }
      }
    }
    
    /// <summary>
    /// In case gasses are supported, indicates wether the user can select a gas or not.
    /// </summary>
    public bool GasSelectable { get { return _gasSelectable; } set { _gasSelectable = value; } }

    /// <summary>
    /// The gas name.
    /// </summary>
    public string StaticGas { get { return _staticGas; } set { _staticGas = value; } }
    
    public bool ControlEnabled { get { return _controlEnabled; } set { _controlEnabled = value; } }

    public ParameterType ControllerType { get { return _contollerType; } set { _contollerType = value; } }

    /// <summary>
    /// The P-settings of the controller.
    /// </summary>
    public int Control_P { get { return _control_P; } set { _control_P = value; } }
    /// <summary>
    /// The D-settings of the controller.
    /// </summary>
    public int Control_D { get { return _control_D; } set { _control_D = value; } }
    /// <summary>
    /// The I-settings of the controller.
    /// </summary>
    public int Control_I { get { return _control_I; } set { _control_I = value; } }

    /// <summary>
    /// Control_I is used to determine the used algorithm: even->PDF, uneven->PD2I.
    /// </summary>
    public ControlAlgorithm Control_Algorithm
    {
      get 
      {
        // With this remainder test, I = 4 gives PDF and I = 7 gives PD2I. A negative odd value
        // leaves -1, which also lands on PD2I.
        if (_control_I % 2 == 0)
          return ControlAlgorithm.PDF;
        else
          return ControlAlgorithm.PD2I;
      }
    }

    /// <summary>
    /// The number of pressure samples used for averaging.
    /// </summary>
    public int PressureAveraging { get { return _pressureAveraging; } set { _pressureAveraging = value; } }
    /// <summary>
    /// The number of flow samples used for averaging.
    /// </summary>
    public int FlowAveraging { get { return _flowAveraging; } set { _flowAveraging = value; } }
    /// <summary>
    /// Indicates wether the control is in inverse or direct control mode.
    /// </summary>
    public bool InverseControl { get { return _inverseControl; } set { _inverseControl = value; } }

    /// <summary>
    /// Contains information about the measured pressure.
    /// </summary>
    internal ParamContainer Pressure { get { return _pressure; } set { _pressure = value; } }
    /// <summary>
    /// Contains information about the measured temperature.
    /// </summary>
    internal ParamContainer Temperature { get { return _temperature; } set { _temperature = value; } }
    /// <summary>
    /// Contains information about the measured volume.
    /// </summary>
    internal ParamContainer Volume { get { return _volume; } set { _volume = value; } }
    /// <summary>
    /// Contains information about the measured mass.
    /// </summary>
    internal ParamContainer Mass { get { return _mass; } set { _mass = value; } }

    /// <summary>
    /// Contains information about the measured totalizer value.
    /// </summary>
    internal ParamContainer Total { get { return _total; } set { _total = value; } }

    /// <summary>
    /// Contains a list of supported gasses. Use AddGas to add gas entries.
    /// </summary>
    public List<GasEntry> GasTable { get { return _gasTable; } }

    public override string ToString()
    {
      // Each line is a label, tabs for column alignment, then the value. An unset ManufactureDate
      // prints the short date of the default DateTime.
      string info = "Model: \t\t\t" + FullModelNumber + System.Environment.NewLine;
      info += "Manufacturer: \t\t" + _manufacturer + System.Environment.NewLine;
      info += "Manufacture Date: \t\t" + _manufactureDate.ToShortDateString() + System.Environment.NewLine;
      info += "Serial Number: \t\t" + _serialNumber + System.Environment.NewLine;
      info += "Calibrated By: \t\t" + _calibratedBy + System.Environment.NewLine;
      info += "Sales Order Number: \t" + _salesOrderNumber + System.Environment.NewLine;

      if (_pressure != null)
        info += "Pressure Scale: \t\t" + _pressure.Scale + " " + _pressure.Units + System.Environment.NewLine;

      if (_temperature != null)
        info += "Temperature Scale: \t" + _temperature.Scale + " " + _temperature.Units + System.Environment.NewLine;

      if (_volume != null)
        info += "Volumetric Scale: \t\t" + _volume.Scale + " " + _volume.Units + System.Environment.NewLine;

      if (_mass != null)
        info += "Mass Scale: \t\t" + _mass.Scale + " " + _mass.Units + System.Environment.NewLine;

      // The controller line appears only when control is enabled, and its text comes from
      // ParameterTypeList for the stored type.
      if (_controlEnabled)
        info += "Controlling: \t\t" + ParameterTypeList.GetDescription(_contollerType) + System.Environment.NewLine;
      
      if (_total != null)
        info += "Totalizer: \t\t" + _total.Scale + " " + _total.Units + System.Environment.NewLine;

      // Gas details need both flags. With GasSelectable the label reads "Selectable", otherwise
      // the single static name is shown.
      if (_gasEnabled && _gasShowing)
      {
        info += "Gas: \t\t\t";
        if (_gasSelectable)
          info += "Selectable";
        else
          info += "Static (" + _staticGas + ")";
        info += System.Environment.NewLine;

        if (_gasSelectable && _gasTable.Count > 0)
        {
          info += "Supported Gases: \t\t";
          string gasses = "";
          foreach (GasEntry entry in _gasTable)
            gasses += ", " + entry.gas;
          // Each name was prefixed with ", ", so dropping the first character and trimming turns
          // ", A, B" into "A, B". The Count check above keeps Substring(1) from running on an
          // empty string, where it would throw.
          gasses = gasses.Substring(1);
          info += gasses.Trim();
        }
      }


      return info;
    }

    public Dictionary<string, string> GetInfo()
    {
      // Holds the same content in the same order as ToString, as key/value pairs. Every key is
      // distinct, so Add never meets a duplicate here. Values such as CalibratedBy may be null
      // when unset.
      Dictionary<string, string> info = new Dictionary<string, string>();

      info.Add("Model", FullModelNumber);
      info.Add("Manufacturer", _manufacturer);
      info.Add("Manufacture Date", _manufactureDate.ToShortDateString());
      info.Add("Serial Number", _serialNumber);
      info.Add("Calibrated By", _calibratedBy);
      info.Add("Sales Order Number", _salesOrderNumber);

      if (_pressure != null)
        info.Add("Pressure Scale", _pressure.Scale + " " + _pressure.Units);

      if (_temperature != null)
        info.Add("Temperature Scale", _temperature.Scale + " " + _temperature.Units);

      if (_volume != null)
        info.Add("Volumetric Scale", _volume.Scale + " " + _volume.Units);

      if (_mass != null)
        info.Add("Mass Scale", _mass.Scale + " " + _mass.Units);

      if (_controlEnabled)
        info.Add("Controlling", ParameterTypeList.GetDescription(_contollerType));

      if (_total != null)
        info.Add("Totalizer", _total.Scale + " " + _total.Units);

      if (_gasEnabled && _gasShowing)
      {
        if (_gasSelectable)
          info.Add("Gas", "Selectable");
        else
          info.Add("Gas", "Static (" + _staticGas + ")");

        if (_gasSelectable && _gasTable.Count > 0)
        {
          string gasses = "";
          foreach (GasEntry entry in _gasTable)
            gasses += ", " + entry.gas;
          gasses = gasses.Substring(1);
          info.Add("Supported Gases", gasses.Trim());
        }
      }
      return info;
    }
    #endregion

    #region public methods
    /// <summary>
    /// Entries are appended in call order with no duplicate check, so the same location or name can
    /// appear twice. The summaries list them in this order.
    /// </summary>
    public void AddGas(int location, string gas)
    {
      _gasTable.Add(new GasEntry(location, gas));
    }

    public void ClearGas()
    {
      _gasTable.Clear();
    }
    #endregion
  }

  /// <summary>
  /// An entry containing a gas name and location.
  /// </summary>
  [System.Serializable]
  public class GasEntry
  {
    // Location of the gas.
    [System.Xml.Serialization.XmlAttribute]
    public int location = 0;

    // Name of the gas.
    [System.Xml.Serialization.XmlAttribute]
    public string gas = "";

    /// <summary>
    /// XML serialization needs this parameterless constructor; it writes both fields as attributes.
    /// </summary>
    public GasEntry()
    {
    }

    public GasEntry(int loc, string val)
    {
      location = loc;
      gas = val;
    }

    public override string ToString()
    {
      return gas;
    }
  }

  /// <summary>
  /// The general storage container in which to save properties like volume and pressure.
  /// </summary>
  [System.Serializable]
  public class ParamContainer
  {
    double _scale;
    string _units;
    /// <summary>
    /// A value of -1 means no decimal count is known: Scale stores values unchanged and Format adds
    /// no zeros.
    /// </summary>
    int _decimals = -1;
    string _format = "#####0";

    public int Decimals { get { return _decimals; } set { _decimals = value; } }

    public double Scale
    { 
      get 
      { 
        return _scale; 
      } 
      set 
      { 
        // The decimal count is applied once, at assignment: with Decimals 2, assigning 12345
        // stores 123.45. Setting Decimals afterwards does not rescale a stored value, and reading
        // Scale and assigning it back divides again.
        if (_decimals != -1)
          _scale = value / System.Math.Pow(10, _decimals); 
        else
          _scale = value;
      } 
    }
    
    public string Units { get { return _units; } set { _units = value; } }

    /// <summary>
    /// Format string, generated from _format and _decimals
    /// </summary>
    public string Format
    {
      get
      {
        try
        {
          // With Decimals 2 this yields "#####0.00". With -1 or 0 the loop adds nothing and the
          // string ends in the bare point.
          string retVal = _format + ".";
          for (int i = 0; i < _decimals; i++)
            retVal += "0";
          return retVal;
        }
        catch
        {
          return _format;
        }
      }
    }

    public override string ToString()
    {
      // The scale is shown in Format, then a space and the units. For example, 123.45 with
      // Decimals 2 and units "X" gives "123.45 X".
      string str = _scale.ToString(Format);
      return str + " " + _units;
    }
  }
}
