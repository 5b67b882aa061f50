/*
 * Drives one serial-attached instrument through an IDataProvider by sending ASCII commands
 * prefixed with the device identifier and parsing the replies into measurement parameters or
 * register values. The constructor loads a name-to-address mapping table from XML. Characterize
 * then turns the register list into device info, builds the measured-parameter list and saves or
 * loads a defaults file keyed by a register value. Wire must supply the provider before the device
 * can be polled or its registers read or written. Poll updates the shared _measuredParameters list
 * in place and raises ValidPoll, and each parameter's alarm is forwarded through this object's
 * Alarm event. Register reads and writes add what they learn to the registers list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.DataProviders;
using GalnoNex.Infrastructure.Interface.Measurement;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.DalvaTor
{
	/// <summary>
	/// _mainProvider is marked NonSerialized, so after deserialization Wire has to be called again
	/// before the device can talk to the hardware.
	/// </summary>
	[Serializable()]
	public class DalvaTor : IDevice, IScriptableObjects, IListBoxItem
	{
		public static ParameterTypeList ExpectedOrder = new ParameterTypeList(new ParameterType[] { ParameterType.Pressure, ParameterType.Temperature, ParameterType.Volume, ParameterType.Mass, ParameterType.SetPoint, ParameterType.Total, ParameterType.Gas });
		/// <summary>
		/// Sets the order in which ParsePollString takes fields from a poll reply and Poll_Log
		/// writes its CSV columns. A type that is not in _measuredParameters takes no reply field
		/// but still gets an empty CSV column.
		/// </summary>
		private static ParameterTypeList expectedOrder = new ParameterTypeList(new ParameterType[] { ParameterType.Pressure, ParameterType.Temperature, ParameterType.Volume, ParameterType.Mass, ParameterType.SetPoint, ParameterType.Total, ParameterType.Gas });

		/// <summary>
		/// The constructor replaces this with a fresh Guid.
		/// </summary>
		private System.Guid _guid = new Guid();
		private DeviceType _deviceType = DeviceType.UNKNOWN;
		private string _name = string.Empty;
		private System.Drawing.Image _icon = null;
		private Point _lastLocation = new Point(0, 0);
		/// <summary>
		/// Cleared and refilled by Characterize, then updated in place by ParsePollString and Poll.
		/// The same list instance is returned to every caller of Poll, so callers see later
		/// updates.
		/// </summary>
		private MeasurementParameterList _measuredParameters = new MeasurementParameterList();
		private int _COMPort = 0;
		private string _deviceIdentifier = string.Empty;
		/// <summary>
		/// Register values known for the device. Characterize builds _info and the defaults file
		/// from it, ReadStoredRegister reads from it, and the internal read and write methods
		/// append an entry for each mapped address they touch.
		/// </summary>
		public DeviceRegisterList registers = new DeviceRegisterList();
		/// <summary>
		/// Register snapshot that Characterize saves or loads for each model value. RestoreDefault
		/// writes values from it back to the device.
		/// </summary>
		public DeviceRegisterList _defaultRegisters = new DeviceRegisterList();
		/// <summary>
		/// Table from Mappings.xml. ReadAddress, WriteAddress and RestoreDefault use it to turn a
		/// mapped name into an address, and the internal read and write methods use it to name the
		/// registers they record.
		/// </summary>
		public DeviceRegisterList _mappings = new DeviceRegisterList();
		/// <summary>
		/// Characterize stores defaults files here, each named after the value of register location
		/// 76 plus ".xml".
		/// </summary>
		private string defaults_path = Application.StartupPath + @"\support files\defaults\";
		/// <summary>
		/// Poll fields left over after every known parameter has taken its field. They are exposed
		/// as DeviceStatuses and replaced on each parse.
		/// </summary>
		private List<string> _rs232Errors = new List<string>();

		public System.Guid id
		{
			get { return _guid; }
		}

		public DeviceType DeviceClass
		{
			get { return _deviceType; }
		}

		public System.Drawing.Image Icon
		{
			get
			{
				// The icon is picked lazily once _info exists and is then cached: the controller
				// icon when control is enabled, the meter icon otherwise. Before Characterize it
				// stays null unless it has been set.
				if (_icon == null && _info != null)
				{
					if (_info.ControlEnabled)
						_icon = global::GalnoNex.DalvaTor.Properties.Resources.controller_icon;
					else
						_icon = global::GalnoNex.DalvaTor.Properties.Resources.meter_icon;
				}
				return _icon;
			}
			set { _icon = value; }
		}

		public string Name
		{
			get
			{
				// Falls back to the model number from _info. The "???" placeholder is cached too,
				// so it stays until Characterize or the setter replaces it.
				if (_name == string.Empty)
				{
					if (_info == null)
						_name = "???";
					else
						_name = _info.FullModelNumber;
				}
				return _name;
			}
			set { _name = value; }
		}

		public Point LastLocation
		{
			get { return _lastLocation; }
			set { _lastLocation = value; }
		}

		public string WorkItemIdentifier
		{
			get
			{
				// For example, identifier "A" on port 3 gives "A@COM3".
				return DeviceIdentifier + "@COM" + COMPort;
			}
		}

		public int COMPort
		{
			get { return _COMPort; }
			set { _COMPort = value; }
		}

		public string DeviceIdentifier
		{
			get { return _deviceIdentifier; }
			set { _deviceIdentifier = value; }
		}

		public MeasurementParameterList MeasuredParameters
		{
			get { return _measuredParameters; }
		}

		public List<GasEntry> GasTable
		{
			// Needs Characterize to have run first, because _info is null until then.
			get { return _info.GasTable; }
		}
        public List<string> DeviceStatuses
        {
            get { return _rs232Errors; }
        }

        public DeviceInfoContainer DeviceInfo
        {
            get { return _info; }
        }
        
        public List<MethodInfo> ScriptableMethods
		{
			get
			{
                // These methods are exposed to scripting and found by name through reflection. If
                // one is renamed or its signature changes, GetMethod puts null into the list in
                // its place.
                return new List<MethodInfo>()
				{
					typeof(DalvaTor).GetMethod("GetCurrentMeasurement"),
					typeof(DalvaTor).GetMethod("ChangeSetPoint", new Type[] { typeof(double) }),
					typeof(DalvaTor).GetMethod("Tare")
				};
			}
		}

        /// <summary>
        /// Poll raises this after each successful parse and passes the shared parameter list.
        /// </summary>
        public event System.EventHandler<DataEventArgs<GalnoNex.Infrastructure.Interface.Measurement.MeasurementParameterList>> ValidPoll;

        /// <summary>
        /// Raised by p_Alarm with the parameter whose alarm fired.
        /// </summary>
        public event System.EventHandler<DataEventArgs<GalnoNex.Infrastructure.Interface.Measurement.MeasurementParameter>> Alarm;
        /// <summary>
        /// Raised at the end of Wire, once the provider is attached.
        /// </summary>
        public event System.EventHandler WiredUp;
		[NonSerialized()]
		private IDataProvider _mainProvider;
		/// <summary>
		/// Filled by Characterize and null before that. Icon, Name, GasTable, Tare, InfoString,
		/// GetInfo and the set point rebuild in Poll all read it.
		/// </summary>
		private DeviceInfoContainer _info;


		/// <summary>
		/// Assigns a new Guid and the port, then loads mappings. The translation folder is tried
		/// first, then the application folder. If neither file exists, only an error is traced and
		/// _mappings stays as the empty list from its initializer.
		/// </summary>
		public DalvaTor(int COMPort)
		{
			//create unique identifier
			_guid = Guid.NewGuid();
			this.COMPort = COMPort;

			XmlSerializer serializer = new XmlSerializer(typeof(DeviceRegisterList));

			if (File.Exists(Application.StartupPath + @"\support files\translation\Mappings.xml"))
			{
				Trace.WriteLine("Loading mappings");
				using (TextReader textReader = new StreamReader(Application.StartupPath + @"\support files\translation\Mappings.xml"))
					_mappings = (DeviceRegisterList)serializer.Deserialize(textReader);
			}
			else if (File.Exists(Application.StartupPath + @"\Mappings.xml"))
				{
					Trace.WriteLine("Loading mappings");
					using (TextReader textReader = new StreamReader(Application.StartupPath + @"\Mappings.xml"))
						_mappings = (DeviceRegisterList)serializer.Deserialize(textReader);
				}
				else
				{
					Trace.WriteLine("Error: The mappings file does not exist at " + Application.StartupPath + @"\support files\translation\Mappings.xml");
				}
		}

        /// <summary>
        /// characterizes the device
        /// </summary>
        public void Characterize()
        {
            // registers must already hold the device's values, because the translation service and
            // the defaults file both work from it. Any failure is traced and rethrown wrapped in a
            // general exception that keeps the original as its inner exception.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DeviceRegisterList));
                Trace.WriteLine("Characterizing " + _name);
                RegisterTranslationService t_service = new RegisterTranslationService(registers);
                _info = t_service.TranslateInfo();

                // Processes pending window messages so the UI keeps responding during
                // characterization.
                Application.DoEvents();

                // The list is cleared first, so characterizing again does not add duplicate
                // parameters.
                _measuredParameters.Clear();
                if (_info.Pressure != null)
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Pressure, "Pressure", _info.Pressure.Format, _info.Pressure.Units,
                        _info.Pressure.Scale, _info.Pressure.Decimals));
                if (_info.Temperature != null)
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Temperature, "Temp.", _info.Temperature.Format, _info.Temperature.Units,
                        _info.Temperature.Scale, _info.Temperature.Decimals));
                if (_info.Volume != null)
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Volume, "Volume", _info.Volume.Format, _info.Volume.Units,
                        _info.Volume.Scale, _info.Volume.Decimals));
                if (_info.Mass != null)
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Mass, "Mass", _info.Mass.Format, _info.Mass.Units,
                        _info.Mass.Scale, _info.Mass.Decimals));

                // The set point copies the format, units, scale and decimals of the controlled
                // quantity, and SubType records which quantity that is. If the controlled quantity
                // is not itself measured, no set point is added.
                if (_info.ControlEnabled)
                {
                    MeasurementParameter p = null;
                    if (_info.ControllerType == ParameterType.Pressure && _info.Pressure != null)
                        p = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Pressure.Format, _info.Pressure.Units,
                            _info.Pressure.Scale, _info.Pressure.Decimals);
                    else if (_info.ControllerType == ParameterType.Temperature && _info.Temperature != null)
                        p = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Temperature.Format, _info.Temperature.Units,
                           _info.Temperature.Scale, _info.Temperature.Decimals);
                    else if (_info.ControllerType == ParameterType.Volume && _info.Volume != null)
                        p = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Volume.Format, _info.Volume.Units,
                            _info.Volume.Scale, _info.Volume.Decimals);
                    else if (_info.ControllerType == ParameterType.Mass && _info.Mass != null)
                        p = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Mass.Format, _info.Mass.Units,
                            _info.Mass.Scale, _info.Mass.Decimals);

                    if (p != null)
                    {
                        p.SubType = _info.ControllerType;
                        _measuredParameters.Add(p);
                    }
                }
                if (_info.Total != null)
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Total, "Total", _info.Total.Format, _info.Total.Units,
                        _info.Total.Scale, _info.Total.Decimals));
                // The gas parameter carries the gas name as text, so it has no units or format and
                // its scale is -1.
                if (_info.GasEnabled && _info.GasShowing)
                {
                    _measuredParameters.Add(new MeasurementParameter(ParameterType.Gas, "Gas", "", "", -1, 0));
                }

                _name = _info.FullModelNumber;

                // Creates the defaults folder on first use, so the StreamWriter below has a
                // directory to write into.
                if (!Directory.Exists(defaults_path))
                    Directory.CreateDirectory(defaults_path);

                // The first characterization with a given location-76 value writes the current
                // registers as defaults. Later ones load that file instead, so the defaults
                // reflect the first device seen with that value.
                if (!File.Exists(defaults_path + registers.FindByLocation(76).value + ".xml"))
                {
                    _defaultRegisters = new DeviceRegisterList();
                    _defaultRegisters.AddRange(registers);
                    using (TextWriter textWriter = new StreamWriter(defaults_path + registers.FindByLocation(76).value + ".xml"))
                        serializer.Serialize(textWriter, _defaultRegisters);
                }
                else
                {
                    using (TextReader textReader = new StreamReader(defaults_path + registers.FindByLocation(76).value + ".xml"))
                        _defaultRegisters = (DeviceRegisterList)serializer.Deserialize(textReader);
                }

                // Forwards parameter alarms through p_Alarm. Wire removes and re-adds the same
                // handler, so it stays subscribed only once.
                foreach (MeasurementParameter p in _measuredParameters)
                    p.Alarm += new EventHandler<DataEventArgs<Alarm>>(p_Alarm);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error Characterizing: " + ex.ToString());
                throw new Exception("Unable to characterize device.", ex);
            }
        }

        /// <summary>
        /// Loads the gas table from the device.
        /// </summary>
        public void LoadGasTable()
        {
            // LoadGasTable works only after Characterize. It does nothing unless a gas parameter
            // is measured, and it tries three ways in turn: a full gas listing, then one query per
            // index, then stepping through a register.
            if (_info == null)
                throw new ArgumentNullException("This device is not yet characterized.");

            if (_measuredParameters.FindByType(ParameterType.Gas) != null)
            {
                _info.ClearGas();

                // The full-listing query is sent first, with its own timeout and wait values
                // instead of the device settings.
                string response = _mainProvider.TransactData(DeviceIdentifier + "??G*\r", 1000, false, 500);

                if (!string.IsNullOrEmpty(response))
                {
                    // Each row loses its identifier-plus-" G" prefix and every character outside
                    // letters, digits, '.', '_' and space, and its whitespace runs become '|'. For
                    // example, "A G5 Air" becomes "5 Air", which adds gas 5 as Air. Rows whose
                    // first field is not an integer are skipped.
                    string[] rows = response.Replace(DeviceIdentifier + " G", "").Split('\r');
                    foreach (string row in rows)
                    {
                        string cleaned = RemoveSpecialCharacters(row.Trim());
                        cleaned = Regex.Replace(cleaned, @"\s+", "|");
                        string[] split = cleaned.Split('|');

                        int i = -1;
                        if (Int32.TryParse(split[0], out i))
                            _info.AddGas(i, split[1]);
                    }
                }
                else
                {
                    // Fallback used when index 0 answers a per-index query. Empty answers are
                    // skipped, and the scan stops at the first exception or at MaxGas.
                    if(ReadConfig("G",0) != string.Empty)
                    {
                        for (int i = 0; i < DeviceSettings.StaticSettings.MaxGas; i++)
                        {
                            try
                            {
                                Application.DoEvents();
                                string t_val = ReadConfig("G", i);
                                if (t_val != string.Empty)
                                    _info.AddGas(i, t_val);
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Last fallback: the low byte of the register mapped as "Gas+ZeroDeadBand"
                        // is set to each index in turn while its high byte is kept, and each poll
                        // reports the gas name. For example, an original value of 0x1203 keeps
                        // 0x1200, so index 5 writes 0x1205.
                        int original_reg = ReadAddress("Gas+ZeroDeadBand");

                        int original_zerodeadband = original_reg & 0xFF00;

                        for (int i = 0; i < DeviceSettings.StaticSettings.MaxGas; i++)
                        {
                            Application.DoEvents();
                            try
                            {
                                WriteAddress("Gas+ZeroDeadBand", i + original_zerodeadband);
                                string flows_gas = Poll().FindByType(ParameterType.Gas).CurrentValue;

                                if (flows_gas != string.Empty && flows_gas != "??GAS??")
                                    _info.AddGas(i, flows_gas);

                                // A "??GAS??" reply ends the scan; an empty one is just skipped.
                                if (flows_gas == "??GAS??")
                                {
                                    break;
                                    
                                }
                            }
                            catch
                            {
                                break;
                            }
                        }

                        // Writes the full original value back, including the original low byte,
                        // after the loop ends for any reason.
                        WriteAddress("Gas+ZeroDeadBand", original_reg);
                    }
                }
                
            }
        }

		/// <summary>
		/// Polls the device.
		/// </summary>
		/// <returns>A list of parameters from the device, returns null if unable to poll.</returns>
		public MeasurementParameterList Poll()
		{
			// Errors are not thrown here; the caller gets null instead.
			return Poll(false);
		}

        /// <summary>
        /// Polls the device.
        /// </summary>
        public MeasurementParameterList Poll(bool throwErrors)
        {
            // The provider must be wired; without it this throws even when throwErrors is false.
            Trace.WriteLine("Polling " + Name);
            Application.DoEvents();
            if (_mainProvider == null)
                throw new ArgumentNullException("Data Provider in " + Name);
            
            // For controllers, the set point is rebuilt from the cached OutputDefinitions
            // register, not from a device read. Bits 8 to 10 select the quantity: 0x400 mass,
            // 0x300 volume, 0x200 temperature, 0x100 pressure. For example, 0x0512 masks to 0x500,
            // which matches none of these, so the set point stays as it was.
            if (_measuredParameters.FindByType(ParameterType.SetPoint) != null)
            {
                int OutputDefinition_config = ReadStoredRegister("OutputDefinitions") & 0x700;
                MeasurementParameter new_setpoint = null;

                if (OutputDefinition_config == 1024)
                {
                    new_setpoint = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Mass.Format, _info.Mass.Units,
                        _info.Mass.Scale, _info.Mass.Decimals);
                    new_setpoint.SubType = ParameterType.Mass;
                }
                else if (OutputDefinition_config == 768)
                {
                    new_setpoint = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Volume.Format, _info.Volume.Units,
                        _info.Volume.Scale, _info.Volume.Decimals);
                    new_setpoint.SubType = ParameterType.Volume;
                }
                else if (OutputDefinition_config == 512)
                {
                    new_setpoint = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Temperature.Format, _info.Temperature.Units,
                        _info.Temperature.Scale, _info.Temperature.Decimals);
                    new_setpoint.SubType = ParameterType.Temperature;
                }
                else if (OutputDefinition_config == 256)
                {
                    new_setpoint = new MeasurementParameter(ParameterType.SetPoint, "Set Point", _info.Pressure.Format, _info.Pressure.Units,
                        _info.Pressure.Scale, _info.Pressure.Decimals);
                    new_setpoint.SubType = ParameterType.Pressure;
                }

                if (new_setpoint != null)
                    _measuredParameters.SetByType(new_setpoint);
            }

            Application.DoEvents();
            string response = "";
            try
            {
                // Before Characterize the list is empty, so there is nothing to parse into.
                if (_measuredParameters.Count == 0)
                {
                    if (throwErrors)
                        throw new Exception("Please wait until parameters are loaded before polling the device.");
                    return null;
                }

                // The poll command is just the identifier and a carriage return. Other callers
                // that lock the same provider cannot interleave their traffic with this
                // transaction.
                lock(_mainProvider) response = _mainProvider.TransactData(DeviceIdentifier + "\r", DeviceSettings.StaticSettings.Timeout);

                // ParsePollString updates the shared parameters and returns that same list.
                MeasurementParameterList newValues = ParsePollString(response);

                if (newValues.Count == 0)
                    Trace.Write("Device " + _deviceIdentifier + " did not return any data.\r\nSerial Data: " + response);

                // Subscriber exceptions are traced and swallowed, so a failing handler does not
                // turn a good poll into a failure.
                try
                {
                    if (ValidPoll != null)
                        ValidPoll(this, new DataEventArgs<MeasurementParameterList>(newValues));
                }
                catch(Exception ex)
                {
                    Trace.Write("Error sending valid poll: " + ex.ToString());
                }


                return newValues;
            }
            catch(Exception ex_poll)
            {
                // Transport and parse errors alike end up here. With throwErrors false they give
                // null after being traced.
                Trace.Write("Error polling device: " + ex_poll.ToString());
                if (throwErrors)
                    throw;
            }

           

            return null;

        }

		/// <summary>
		/// Requests a current measurement from the device.
		/// </summary>
		/// <param name="p">Type of measurement</param>
		/// <returns>Current measurement</returns>
		public MeasurementParameter GetCurrentMeasurement(ParameterType p)
		{
			// The poll result is ignored. The parameter comes from the shared list, so if the poll
			// failed it holds the last value parsed. It is null when the type is not measured.
			Poll();
			return _measuredParameters.FindByType(p);
		}

		public int ReadStoredRegister(string reg)
		{
			// Reads the cached registers list only and sends nothing to the device.
			return registers.FindByMapping(reg).value;
		}

		/// <summary>
		/// Reads every address from MinAddress to MaxAddress inclusive. Each read also records
		/// mapped registers in registers. A single failed read throws and discards the partial
		/// dictionary.
		/// </summary>
		public Dictionary<int, int> LoadAllAddresses()
		{
			if (DeviceSettings.StaticSettings == null)
				throw new Exception("The device settings have not been set.");

			Dictionary<int, int> values = new Dictionary<int, int>();
			for (int i = DeviceSettings.StaticSettings.MinAddress; i <= DeviceSettings.StaticSettings.MaxAddress; i++)
			{
				Application.DoEvents();
				values.Add(i, this.ReadAddressInternal(i));
				Application.DoEvents();
			}

			return values;
		}

		/// <summary>
		/// Sends a $$R command to the instrument and parses out the response
		/// </summary>
		/// <param name="AddressName">Mapped name of the address</param>
		/// <returns>The parsed value</returns>
		public int ReadAddress(string AddressName)
		{
			// Turns the mapped name into an address through Mappings.xml, then does a raw read.
			int Address = _mappings.FindByMapping(AddressName).location;
			return ReadAddressInternal(Address);
		}

		public int ReadAddressInternal(int Address)
		{
            if (_mainProvider == null)
                throw new ArgumentNullException("Data Provider in " + Name);

            string response = "";
            // Only the transaction is locked; parsing and recording happen outside the lock.
            lock (_mainProvider)
            {
                try
                {
                    // For example, identifier "A" and address 46 send "A$$R46\r". Transport errors
                    // are replaced by a general exception naming the address and device.
                    response = _mainProvider.TransactData(DeviceIdentifier +"$$R"+ Address +"\r",
                        DeviceSettings.StaticSettings.Timeout);
                }
                catch (Exception)
                {
                    throw new Exception("Unable to read address " + Address + " on device " +
                        DeviceIdentifier+ ".");
                }
            }
			

			try
			{
				int returnValue = -1;
				
				// The value is what follows '=' with letters removed, so a reply ending in "=
				// 1234" parses as 1234.
				if (Int32.TryParse(trim_at_equals(response), out returnValue))
				{
					// Only addresses found in the mappings are recorded, under their mapped name.
					if(_mappings.FindByLocation(Address) != null)
					{
						string mapped_name = _mappings.FindByLocation(Address).mapped_name;
						registers.Add(new DeviceRegister(Address, returnValue, mapped_name));
					}
					return returnValue;
				}
				else
					throw new FormatException("The response from the device (" + response + ") was not in the correct format.");
			}
			catch (Exception ex)
			{
				// The raw response and the error are traced before the exception is thrown again.
				Trace.WriteLine("Error in " + Address + ": " + response + " was returned.\r\nError:" +
					ex.ToString() + "\r\n" + ex.StackTrace + "\r\n");
				throw ex;
			}
		}
        /// <summary>
        /// Sends a ??[ADDRESS] command to the instrument and parses out the response
        /// </summary>
        /// <param name="type">decimal value of the config type</param>
        /// <returns>The parsed value</returns>
        public string ReadConfig(string type, int location)
       {
            if (_mainProvider == null)
                throw new ArgumentNullException("Data Provider in " + Name);
		    try
            {
                string returnValue = _mainProvider.TransactData(DeviceIdentifier + "??" + type +location + "\r", DeviceSettings.StaticSettings.Timeout);
                returnValue = returnValue.TrimEnd('\r').Replace('\b', ' ');
                returnValue = Regex.Replace(returnValue, @"\s+", " ", RegexOptions.Multiline);
                string[] split;
                split = returnValue.Split(' ');
                if (split.Length == 4)
                    return split[2];
                else
                    return "";
            }
            catch
            {
                 return string.Empty;
            }
        }

		/// <summary>
		/// Write an address to a specified memory location within the device.
		/// </summary>
		/// <param name="AddressCode">Mapped name of the device address.</param>
		/// <param name="AddressValue">The value to write to the device address.</param>
		/// <returns>If write succeeds, the value to which the address was set.</returns>
		[ScriptableMethod("Write Address", "Change address {0} to {1}", ParameterDesc = new string[] { "Address Code", "Address Value" })]
		public int WriteAddress(string AddressCode, int AddressValue)
		{
			// Turns the mapped name into an address through Mappings.xml, then does a raw write.
			int Address = _mappings.FindByMapping(AddressCode).location;
			return WriteAddressInternal(Address, AddressValue);
		}

		public int WriteAddressInternal(int Address, int value)
		{
			if (_mainProvider == null)
				throw new ArgumentNullException("The data provider in " + Name);

			// For example, "A$$W46=1205\r". The reply is parsed the same way as a read. The
			// returned value is whatever the device echoes, which callers can compare with the
			// value they asked for.
			string returnValue = _mainProvider.TransactData(DeviceIdentifier + "$$W" + Address + "=" + value + "\r",
				DeviceSettings.StaticSettings.Timeout);
			int writeValue = -1;

			if (!Int32.TryParse(trim_at_equals(returnValue), out writeValue))
				throw new Exception("Unable to write address " + Address + " to " + value + ". The value that was returned(" +
					returnValue + ") could not be converted to an integer.");
			try
			{
				// Records the echoed value under its mapped name; unmapped addresses are written
				// but not recorded.
				DeviceRegister dr = _mappings.FindByLocation(Address);
				if (dr != null)
					registers.Add(new DeviceRegister(Address, writeValue, _mappings.FindByLocation(Address).mapped_name));
			}
			catch (Exception ex)
			{
				throw new Exception("Unable to find mapping.", ex);
			}
			return writeValue;
		}

		//write a token
		public void WriteToken(string token)
		{
            if (_mainProvider == null)
                throw new ArgumentNullException("Data Provider in " + Name);
			// Fire-and-forget: the command is sent without waiting for a reply. For example, token
			// "T" sends "A$$T\r".
			_mainProvider.SendData(DeviceIdentifier + "$$" + token + "\r");
		}

        /// <summary>
        /// Needs _defaultRegisters to hold the address, which Characterize provides from the
        /// defaults file or from the current registers.
        /// </summary>
        public int RestoreDefault(string Address)
        {
            int addy = _mappings.FindByMapping(Address).location;
            return WriteAddressInternal(addy, _defaultRegisters.FindByLocation(addy).value);
        }

		/// <summary>
		/// Trims a string down and removes extra whitespace
		/// </summary>
		/// <param name="toTrim">String to trim</param>
		/// <returns>Trimmed string</returns>
		private string trim_at_equals(string toTrim)
		{
			// With no '=', IndexOf gives -1, so the whole string is kept. All letters are removed,
			// even those between digits, so "= 12 PSI" gives "12". A null input is rethrown as a
			// general exception prefixed "TrimEquals:".
			try
			{
				string afterEquals = toTrim.Substring(toTrim.IndexOf("=") + 1);
				afterEquals.Trim();

				string cleaned = Regex.Replace(afterEquals, @"[A-Za-z]", "");
				return cleaned.Trim();
			}
			catch (Exception ex)
			{
				throw new Exception("TrimEquals:" + ex.ToString());
			}
		}

		/// <summary>
		/// Parses a poll string out and assigns the parameters.
		/// </summary>
		/// <param name="toParse">The poll string to parse.</param>
		/// <returns>A list of device parameters from the given string.</returns>
		public MeasurementParameterList ParsePollString(string toParse)
		{
			try
			{
				// The first field is dropped as the identifier, and the rest are taken in
				// expectedOrder.
				List<string> processed_split = cleanSplitString(toParse);
				
				//assigns the floats, first
				foreach (ParameterType pt in expectedOrder)
				{
					// Each measured type takes the next field, and quantitative types must parse
					// as double or the whole parse fails. If the reply runs out of fields,
					// indexing throws. Example: with pressure, temperature and mass measured, the
					// fields "14.70 25.00 10.50 Air" fill those three, and "Air" is left over as a
					// status.
					if (_measuredParameters.FindByType(pt) != null)
					{
						try
						{
							if (ParameterTypeList.IsQuantatative(pt))
							{
								double p_val = -1;
								if (Double.TryParse(processed_split[0], out p_val))
									_measuredParameters.FindByType(pt).CurrentValue = processed_split[0];
								else
									throw new Exception("Value for "+pt+" is not valid ("+processed_split[0]+").");
							}
							else
								_measuredParameters.FindByType(pt).CurrentValue = processed_split[0];
							
							// Removing the used field puts the next one at index 0 for the next
							// type.
							processed_split.RemoveAt(0);
						}
						catch (Exception ex)
						{
							throw ex;
						}
					}
				}

                // Every field left after the known parameters is kept as a device status code.
                _rs232Errors.Clear();
                if (processed_split.Count > 0)
                    _rs232Errors.AddRange(processed_split);

				// The shared list itself is returned, not a copy.
				return _measuredParameters;


			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        //trims leading and training whitespace and splits the text via whitespace
		private List<string> cleanSplitString(string toProcess)
		{
			//trims leading and training whitespace and splits the text via whitespace
			toProcess = toProcess.Trim();
			// After trimming, the first character, which is the identifier, is dropped. An empty
			// reply makes Substring throw, which Poll catches.
			toProcess = toProcess.Substring(1).Trim();
			// Any run of whitespace becomes a single '|', so "A +014.70   +025.00" gives the
			// fields "+014.70" and "+025.00".
			toProcess = Regex.Replace(toProcess, @"[ \t\n\r\f\v]+", "|");
			
			return new List<string>(toProcess.Split(new char[] { '|' }));
		}

		/// <summary>
		/// Validations for a functional connection.
		/// </summary>
		/// <returns>True if the data passes validations, false otherwise.</returns>
		public bool Validate()
		{
			// Carriage returns are sent first to clear any partly typed command. Then a poll with
			// a 500 ms timeout counts as valid if any non-blank text comes back. A thrown
			// exception, including one from a null reply, gives false.
			if (_mainProvider == null)
				throw new ArgumentNullException("Data Provider in " + Name);

			_mainProvider.SendData("\r\r");
			_mainProvider.SendData("\r\r");

			//attempts a get data, will fail if the device is not enabled
			try
			{
				string returnData = _mainProvider.TransactData(DeviceIdentifier + "\r", 500);
				
				if (returnData.Trim().Length > 0)
					return true;
				else
					return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Requires an uppercase first letter and a digit somewhere after it. For example, "A 12"
		/// passes, while "a 12" and "ABC" fail.
		/// </summary>
		public static bool ValidateData(string data)
		{
			//valid data should start with a letter, there should be a number somewhere
			string pattern = @"^[A-Z].*[0-9].*";

			Match m = Regex.Match(data, pattern);
			return m.Success;
		}

		public void SetClosedLoop(ParameterType p)
		{
			// Reads OutputDefinitions from the device and clears bits 8 to 10 with 0xF8FF before
			// adding the new code. For example, 0x0512 becomes 0x0012, and mass then gives 0x0412.
			// Types other than mass, volume and pressure throw before anything is written.
			int outputConfig = ReadAddress("OutputDefinitions") & 0xF8FF;

			if (p == ParameterType.Mass)
				outputConfig += 0x400;
			else if (p == ParameterType.Volume)
				outputConfig += 0x300;
			else if (p == ParameterType.Pressure)
				outputConfig += 0x100;
			else
				throw new Exception("The selected parameter type is not supported.");

			WriteAddress("OutputDefinitions", outputConfig);
		}

		/// <summary>
		/// Changes the set point.
		/// </summary>
		/// <param name="Units">Amount of units. (>= 0)</param>
		[ScriptableMethod("Change Setpoint (Scale Units)", "Change Setpoint to {0} units", ParameterDesc = new string[] { "Scale Units"})]
		public void ChangeSetPoint(double Units)
		{
			// Negative input is made positive, must not exceed the set point's scale, and is
			// scaled to counts out of 64000. For example, scale 200 and 50 units give 0.25, so "A
			// 16000\r" is sent. A device without a set point makes this do nothing.
			Exception ex_out = null;
			MeasurementParameter sp_param = _measuredParameters.FindByType(ParameterType.SetPoint);

			if (sp_param != null)
			{
				Units = Math.Abs(Units);

				if (Units > sp_param.Scale)
					throw new Exception("The set point is greater than the full scale.");

                double temp_perc = Units / sp_param.Scale;
                // The cast truncates toward zero, so 12345.9 counts become 12345.
                int set_point = (int)(temp_perc * 64000);

				// Up to three attempts, returning after the first one that does not throw.
				for (int i = 0; i < 3; i++)
				{
					try
					{
						_mainProvider.TransactData(_deviceIdentifier + " " + set_point + "\r", DeviceSettings.StaticSettings.Timeout);
						return;
					}
					catch (Exception ex)
					{
						ex_out = ex;
					}
				}
			}

			// Reached with an exception only when all three attempts failed; the last failure is
			// the one thrown.
			if (ex_out != null)
				throw ex_out;
		}

		/// <summary>
		/// Changes the set point.
		/// </summary>
		/// <param name="Percent">Percent of Full Scale of the set point. (0-100)</param>
		[ScriptableMethod("Change Setpoint (% of Full Scale)", "Change Setpoint to {0}% of Full Scale", ParameterDesc = new string[] { "% of Full Scale" })]
		public void ChangeSetPointScale(double Percent)
		{
			// Percent must lie between 0 and 100, and it is scaled to 64000 counts; for example,
			// 37.5 gives 24000. Only one attempt is made, under the provider lock. A device
			// without a set point makes this do nothing.
			MeasurementParameter sp_param = _measuredParameters.FindByType(ParameterType.SetPoint);

			if (sp_param != null)
			{
				if (Percent > 100 || Percent < 0)
					throw new Exception("The scale is outside of the normal range.");

                int set_point = (int)((Percent/100) * 64000);

			    lock(_mainProvider)_mainProvider.TransactData(_deviceIdentifier + " " + set_point + "\r", DeviceSettings.StaticSettings.Timeout);
			}
		}

        /// <summary>
        /// Sends the raw count without scaling. Values above 65535 throw, and devices without a set
        /// point are ignored.
        /// </summary>
        public void ChangeSetPoint2(int addressValue)
        {
            MeasurementParameter sp_param = _measuredParameters.FindByType(ParameterType.SetPoint);

            if (sp_param != null)
            {
                if (addressValue > 65535)
                    throw new Exception("The set point is greater than the full scale.");

                _mainProvider.TransactData(_deviceIdentifier + " " + addressValue + "\r", DeviceSettings.StaticSettings.Timeout);
            }
        }

        /// <summary>
        /// Gets the current set point.
        /// </summary>
        /// <returns>The current set point.</returns>
        public MeasurementParameter GetSetPoint()
        {
            // Polls, then returns the set point from the shared list; the poll's own result is
            // ignored. A device that is not a controller throws.
            if (_measuredParameters.FindByType(ParameterType.SetPoint) != null)
            {
                try
                {
                    Poll();
                    return _measuredParameters.FindByType(ParameterType.SetPoint);
                }
                catch(Exception x)
                {
                    throw x;
                }
            }
            else
                throw new Exception("This device is not a controller.");


        }

		/// <summary>
		/// Tares the device
		/// </summary>
		[ScriptableMethod("Tare", "Tare")]
		public void Tare()
		{
            // Needs _info. Models whose type starts with "P" get the "P" token, and all others get
            // "V".
            if (_info.ModelType.StartsWith("P"))
                WriteToken("P");
            else
                WriteToken("V");
		}

		/// <summary>
		/// Changes the gas.
		/// </summary>
		/// <param name="gas">Name of the gas to change to. (case-insensitive)</param>
		[ScriptableMethod("Change gas", "Change gas to {0}", ParameterDesc = new string[] { "Gas" })]
		public void SetGasString(string gas)
		{
			// Matches the trimmed name against the gas table without regard to case, and the first
			// match wins. An unknown name is ignored silently. Needs Characterize, because
			// GasTable reads _info.
			foreach (GasEntry ge in GasTable)
			{
				if (ge.gas.ToLower() == gas.Trim().ToLower())
				{
					SetGas(ge);
					return;
				}
			}
		}

		public void SetGas(GasEntry g)
		{
			// Reads address 46 directly, keeps its high byte and replaces the low byte with the
			// gas location. For example, 0x1203 with location 7 writes 0x1207.
			int gas_reg = ReadAddressInternal(46) & 0xFF00;
			WriteAddressInternal(46, gas_reg + g.location);
		}

		/// <summary>
		/// Resets the device total.
		/// </summary>
		[ScriptableMethod("Reset Total", "Reset Total")]
		public void ResetTotal()
		{
			// Sends the "T" token only when a total is measured; otherwise it throws.
			if (_measuredParameters.FindByType(ParameterType.Total) != null)
			{
				try
				{
					WriteToken("T");
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			else
				throw new Exception("This device does not have a totalizer.");
		}
		
		//clears the command line
		public void ClearLine()
		{
			// Three bare carriage returns, sent without waiting for any reply.
			_mainProvider.SendData("\r");
			_mainProvider.SendData("\r");
			_mainProvider.SendData("\r");
		}

		#region produced from family class

		public override string ToString()
		{
			// Shows the name, which is the model number or "???".
			return Name;
		}

		/// <summary>
		/// Returns the device information as a string.
		/// </summary>
		public string InfoString()
        {
            // InfoString and GetInfo both need Characterize to have run, because _info is null
            // before it.
            return _info.ToString();
        }

        /// <summary>
        /// Returns the device information.
        /// </summary>
        /// <returns>A dictionary of key,value pairs.</returns>
        public Dictionary<string, string> GetInfo()
        {
            return _info.GetInfo();
        }

        /// <summary>
        /// Detach events from the device.
        /// </summary>
        public void Unwire()
        {
            // Drops every subscriber to ValidPoll and Alarm. The provider, WiredUp subscribers and
            // the per-parameter alarm handlers stay in place.
            if (ValidPoll != null)
                ValidPoll = null;
            if (Alarm != null)
                Alarm = null;
        }

        /// <summary>
        /// Attaches events to the device.
        /// </summary>
        public void Wire(IDataProvider provider)
        {
            // Stores the provider that all device traffic goes through.
            Trace.WriteLine("Wiring " + provider.Name + " on " + _name + "(" + _guid + ")");
            _mainProvider = provider;
            foreach (MeasurementParameter mp in _measuredParameters)
            {
                // A delegate for the same method on the same object counts as equal when removed.
                // Removing it before adding it therefore leaves one subscription per parameter,
                // however often Wire or Characterize run.
                mp.Alarm -= new EventHandler<DataEventArgs<Alarm>>(p_Alarm);
                mp.Alarm += new EventHandler<DataEventArgs<Alarm>>(p_Alarm);
            }

            // Raised after the provider and alarm handlers are in place.
            if (WiredUp != null) WiredUp(this, new EventArgs());
        }

        /// <summary>
        /// Sends a raw character stream to the device through the connected data provider.
        /// </summary>
        public void RawWrite(string to_write)
        {
            // Unlike the other commands, this adds no identifier prefix; only a carriage return is
            // appended.
            if (_mainProvider == null)
                throw new ArgumentNullException("Data Provider in " + Name);
            _mainProvider.SendData(to_write+ "\r");
        }
		
        /// <summary>
        /// Forwards the parameter that raised the alarm and drops the alarm payload. A sender that
        /// is not a MeasurementParameter makes the cast throw.
        /// </summary>
        private void p_Alarm(object sender, DataEventArgs<Alarm> e)
        {
            if (Alarm != null)
                Alarm(this, new DataEventArgs<MeasurementParameter>((MeasurementParameter)sender));
        }

        /// <summary>
        /// Builds one CSV line: the name, one column for each of the seven types in expectedOrder,
        /// then the culture's short date and the time with hundredths. Missing types stay empty.
        /// For example, "Dev,14.70,25.00,,,,," is followed by the date and time. When Poll returns
        /// null, every value column is empty.
        /// </summary>
        [ScriptableMethod("Poll/Log", "Polls the device and logs data.")]
		public string Poll_Log()
        {
            MeasurementParameterList mpl = Poll();
            string to_log = Name;
            foreach (ParameterType pt in expectedOrder)
            {
                if (mpl == null || mpl.FindByType(pt) == null)
                    to_log += ",";
                else
                {
                    MeasurementParameter m_param = mpl.FindByType(pt);
                    if (m_param != null)
                    {
                        to_log += "," + m_param.CurrentValue;
                    }
                }
            }

            to_log += "," + DateTime.Now.ToString("d") + "," + DateTime.Now.ToString("HH:mm:ss:ff");

            return to_log;
        }

	
		/// <summary>
		/// Keeps only ASCII letters, digits, '.', '_' and space. For example, "+5  Air-1" becomes
		/// "5  Air1".
		/// </summary>
		public static string RemoveSpecialCharacters(string str)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in str)
			{
				if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		#endregion

	}
}
