/*
 * Turns a device's raw register values into a DeviceInfoContainer describing its model, serial
 * number, calibration data and displayed parameters. The constructor loads a list of named
 * translation entries from an XML file beside the executing assembly. It may also replace the
 * supplied register list with an override file chosen by the value in register 76. TranslateInfo
 * then looks up each named entry and hands it to EntryTranslate. EntryTranslate reads the entry's
 * register, masks it, and either evaluates a typed expression through EvaluationService or picks a
 * text from the entry's value table. Both fields are filled in the constructor, so it must succeed
 * before TranslateInfo is called.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface.Measurement;

namespace GalnoNex.DalvaTor
{
    class RegisterTranslationService
    {
        /// <summary>
        /// Named translation entries loaded once from XML; each says which register to read, which
        /// bits to keep and how to turn them into text.
        /// </summary>
        private TranslationEntryContainerList  translations;
        /// <summary>
        /// Register values to translate; replaced as a whole when an override file matching
        /// register 76's value exists.
        /// </summary>
        private DeviceRegisterList _registers;

        public RegisterTranslationService(DeviceRegisterList registers)
        {
            _registers = registers;
            // The folder of the assembly's first module is the base for every file name; a
            // separator is appended only when the folder is non-empty and does not already end
            // with one, so names can be concatenated directly.
            System.Reflection.Module[] modules = Assembly.GetExecutingAssembly().GetModules();
            String path = System.IO.Path.GetDirectoryName(modules[0].FullyQualifiedName);
            if (path != "" && path[path.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                path += System.IO.Path.DirectorySeparatorChar;
            string trans_dataFile = "";
            // The translation folder takes precedence over a Translations.xml beside the assembly;
            // if neither exists the path stays empty and the StreamReader constructor throws, so
            // the service cannot be built without a translation file.
            if (File.Exists(path + @"support files\translation\Translations.xml"))
                trans_dataFile = path + @"support files\translation\Translations.xml";
            else if (File.Exists(path + "Translations.xml"))
                trans_dataFile = path + "Translations.xml";
            

            XmlSerializer serializer = new XmlSerializer(typeof(TranslationEntryContainerList));

            using (TextReader textReader = new StreamReader(trans_dataFile))
                translations = (TranslationEntryContainerList)serializer.Deserialize(textReader);

            // An override file named after register 76's value, e.g. overrides\12345.xml for a
            // value of 12345, replaces the whole register list; any failure in this block is
            // swallowed and the supplied registers are kept.
            try
            {
                if (File.Exists(path + @"support files\overrides\" + _registers.FindByLocation(76).value + ".xml"))
                {
                    XmlSerializer override_serializer = new XmlSerializer(typeof(DeviceRegisterList));
                    using (TextReader override_textReader = new StreamReader(path + @"support files\overrides\" + _registers.FindByLocation(76).value + ".xml"))
                        _registers = (DeviceRegisterList)override_serializer.Deserialize(override_textReader);
                }
            }
            catch{}
        }

        /// <summary>
        /// Builds the description in a fixed order, and later steps overwrite ModelType, so the
        /// last rule that matches decides it.
        /// </summary>
        public DeviceInfoContainer TranslateInfo()
        {
            DeviceInfoContainer info = new DeviceInfoContainer();
            // Bit 8 (0x0100) of register 18 flags inverse control; when it is clear,
            // InverseControl keeps its default.
            int reg18 = _registers.FindByLocation(18).value & 0x0100;
            if (reg18 == 0x0100)
                info.InverseControl = true;

            #region Set and check for unassigned values
            // Each entry in this region falls back to a placeholder if lookup or evaluation
            // throws; ModelType is retried from DeviceType only after a throw, because a null
            // translation is not equal to "??".
            try { info.ModelType = EntryTranslate(translations.FindByName("ModelType")); } catch { info.ModelType = "??"; }
            if (info.ModelType == "??") try { info.ModelType = EntryTranslate(translations.FindByName("DeviceType")); } catch { info.ModelType = "??"; }
            try { info.Display = EntryTranslate(translations.FindByName("Display")); } catch { info.Display = "??"; }
            try { info.Manufacturer = EntryTranslate(translations.FindByName("Manufacturer")); } catch { info.Manufacturer = "??"; }
            // Month, day and year are joined with slashes in that order and parsed with the
            // invariant culture; any failure stores a fixed far-future sentinel date.
            try { info.ManufactureDate = Convert.ToDateTime(EntryTranslate(translations.FindByName("ManufactureMonth")) + "/" + EntryTranslate(translations.FindByName("ManufactureDay")) + "/" + EntryTranslate(translations.FindByName("ManufactureYear")), System.Globalization.CultureInfo.InvariantCulture); } catch { info.ManufactureDate = new DateTime(2127, 1, 1, 0, 0, 0); }
            // Mask 0x6300 keeps bits 8, 9, 13 and 14 of register 77; if any is set, those bits
            // shifted down (at most 0x63, 99) form a two-digit prefix that replaces the first
            // digit of register 76 padded to five digits. Example: register 77 = 0x0300 gives
            // "03", register 76 = 12345 gives "2345", serial "032345". Without these bits the
            // serial is register 76 in plain decimal.
            int hasSerialPlus = _registers.FindByLocation(77).value & 0b0110_0011_0000_0000;
            if (hasSerialPlus != 0){
                String head = ((_registers.FindByLocation(77).value >> 8) & 0b00000000_0110_0011).ToString("00");
                String tail = _registers.FindByLocation(76).value.ToString("00000").Substring(1);
                info.SerialNumber = head + tail;
            }
            else
                info.SerialNumber = _registers.FindByLocation(76).value.ToString();
            try { info.CalibratedBy = EntryTranslate(translations.FindByName("Technician")); } catch { info.CalibratedBy = "??"; }
            try { info.SalesOrderNumber = EntryTranslate(translations.FindByName("SalesOrderNumber")); } catch { info.SalesOrderNumber = "??????"; }
            #endregion


            // From here on there is no fallback: a failing lookup, a null translation or text that
            // Boolean.Parse, Int32.Parse or Double.Parse rejects makes TranslateInfo throw.
            info.ControlEnabled = Boolean.Parse(EntryTranslate(translations.FindByName("ControlEnabled")));

            #region Set averaging
            info.PressureAveraging = Int32.Parse(EntryTranslate(translations.FindByName("PressureAveraging")));
            info.FlowAveraging = Int32.Parse(EntryTranslate(translations.FindByName("FlowAveraging")));
            #endregion

            #region Set Control if enabled
            if (info.ControlEnabled)
            {
                string controlP = EntryTranslate(translations.FindByName("ControllerType"));
                // Two-letter controller codes map to parameter types; any other code leaves
                // ControllerType at its default.
                switch (controlP)
                {
                    case "MC":
                        info.ControllerType = ParameterType.Mass;
                        break;
                    case "VC":
                        info.ControllerType = ParameterType.Volume;
                        break;
                    case "TC":
                        info.ControllerType = ParameterType.Temperature;
                        break;
                    case "PC":
                        info.ControllerType = ParameterType.Pressure;
                        break;
                    default:
                        break;
                }
                info.Control_P = Int32.Parse(EntryTranslate(translations.FindByName("ControlP")));
                info.Control_D = Int32.Parse(EntryTranslate(translations.FindByName("ControlD")));
                info.Control_I = Int32.Parse(EntryTranslate(translations.FindByName("ControlI")));
                // ModelType becomes the raw controller code for now; the derived-options region
                // replaces it whenever mass, volume or pressure is present.
                info.ModelType = EntryTranslate(translations.FindByName("ControllerType"));
            }
            #endregion

            info.GasEnabled = Boolean.Parse(EntryTranslate(translations.FindByName("GasEnabled")));
            info.GasShowing = Boolean.Parse(EntryTranslate(translations.FindByName("GasShowing")));
            info.GasSelectable = Boolean.Parse(EntryTranslate(translations.FindByName("GasSelectable")));

            //Get Premitives
            if (Boolean.Parse(EntryTranslate(translations.FindByName("PressureEnabled"))) && Boolean.Parse(EntryTranslate(translations.FindByName("PressureShowing"))))
            {
                // A container is created only when the quantity is both enabled and showing;
                // otherwise the field stays null, which the model-type rules below test.
                info.Pressure = new ParamContainer();
                info.Pressure.Decimals = Int32.Parse(EntryTranslate(translations.FindByName("PressureDecimals")));
                info.Pressure.Scale = Double.Parse(EntryTranslate(translations.FindByName("PressureScale")));
                info.Pressure.Units = EntryTranslate(translations.FindByName("PressureUnits"));
            }
            if (Boolean.Parse(EntryTranslate(translations.FindByName("TemperatureEnabled"))) && Boolean.Parse(EntryTranslate(translations.FindByName("TemperatureShowing"))))
            {
                info.Temperature = new ParamContainer();
                info.Temperature.Decimals = Int32.Parse(EntryTranslate(translations.FindByName("TemperatureDecimals")));
                info.Temperature.Scale = Double.Parse(EntryTranslate(translations.FindByName("TemperatureScale")));
                info.Temperature.Units = EntryTranslate(translations.FindByName("TemperatureUnits"));
            }

            if (Boolean.Parse(EntryTranslate(translations.FindByName("VolumeEnabled"))) && Boolean.Parse(EntryTranslate(translations.FindByName("VolumeShowing"))))
            {
                info.Volume = new ParamContainer();
                info.Volume.Decimals = Int32.Parse(EntryTranslate(translations.FindByName("VolumeDecimals")));
                info.Volume.Scale = Double.Parse(EntryTranslate(translations.FindByName("VolumeScale")));
                info.Volume.Units = EntryTranslate(translations.FindByName("VolumeUnits"));
            }

            if (Boolean.Parse(EntryTranslate(translations.FindByName("MassEnabled"))) && Boolean.Parse(EntryTranslate(translations.FindByName("MassShowing"))))
            {
                info.Mass = new ParamContainer();
                info.Mass.Decimals = Int32.Parse(EntryTranslate(translations.FindByName("MassDecimals")));
                info.Mass.Scale = Double.Parse(EntryTranslate(translations.FindByName("MassScale")));
                info.Mass.Units = EntryTranslate(translations.FindByName("MassUnits"));
            }

            //Get Composites
            if (Boolean.Parse(EntryTranslate(translations.FindByName("TotalizerEnabled"))) && !Boolean.Parse(EntryTranslate(translations.FindByName("TotalizerHidden"))))
            {
                // The totalizer is built when enabled and not hidden; its units come from the mass
                // or volume unit entry according to TotalizerInput, and for any other input Units
                // is left unset.
                info.Total = new ParamContainer();
                info.Total.Decimals = Int32.Parse(EntryTranslate(translations.FindByName("TotalizerDecimals")));
                string input = EntryTranslate(translations.FindByName("TotalizerInput"));
                if (input == "Mass")
                    info.Total.Units = EntryTranslate(translations.FindByName("TotalizerMassUnits"));
                else if (input == "Volume")
                    info.Total.Units = EntryTranslate(translations.FindByName("TotalizerVolumetircUnits"));
                // The totalizer scale is fixed at 999999 instead of being read from an entry.
                info.Total.Scale = 999999;
            }

            #region Calculate Dervived Options
            // Mass wins over volume, which wins over pressure, and a C suffix is added when
            // control is enabled; temperature alone never changes the model type.
            if (info.Mass != null)
            {
                info.ModelType = "M";
                if (info.ControlEnabled)
                    info.ModelType = "MC";
            }
            else if (info.Volume != null)
            {
                // Bit 5 (0x20) of register 16 marks a volume device as L rather than V; a
                // controlled L device also forces ControllerType to Volume.
                int reg16 = _registers.FindByLocation(16).value & 0b0000_0000_0010_0000;
                if (reg16 != 0)
                {
                    info.ModelType = "L";
                    if (info.ControlEnabled)
                    {
                        info.ModelType = "LC";
                        info.ControllerType = ParameterType.Volume;
                    }
                }
                else
                {
                    info.ModelType = "V";
                    if (info.ControlEnabled)
                        info.ModelType = "VC";
                }
            }
            else if(info.Pressure != null)
            {
                info.ModelType = "P";
                if (info.ControlEnabled)
                    info.ModelType = "PC";
            }
            #endregion

            return info;
        }

        /// <summary>
        /// Resolves one entry to text. Location 0 marks a constant, so the evaluation string is
        /// returned as is. Otherwise the register is read: with an evaluation string the entry is
        /// treated as "type#expression", and without one the masked value is looked up in the
        /// entry's value table.
        /// </summary>
        private string EntryTranslate(TranslationEntryContainer translator)
        {
            if (translator.location == 0)
                return translator.evaluation;
            else
            {
                int value = _registers.FindByLocation(translator.location).value;
                if (translator.evaluation != null)
                {
                    // Only the masked bits are substituted, e.g. register 0x1234 with mask 0x00FF
                    // gives 52 (0x34).
                    int t_value = (value & translator.bit_mask);
                    String return_value = "";
                    // The text before the first '#' is the type and the next piece the expression;
                    // without any '#' the following line throws. Every "value" text in the
                    // expression is replaced, so "double#value/10" with a masked value of 250
                    // becomes "250/10" and yields "25".
                    String[] explode = translator.evaluation.Split(new Char[] { '#' });
                    /*
                     * Step 1. Eval string descriptor
                     * Step 2. Replace value
                     * Step 3. Evaluate
                     */
                    explode[1] = explode[1].Replace("value", t_value.ToString());
                    // The descriptor picks the EvaluationService call; an unrecognised descriptor
                    // falls back to EvalToObject and its ToString.
                    if (explode[0] == "string")
                    {
                        return_value = EvaluationService.EvalToString(explode[1]);
                    }
                    else if (explode[0] == "int")
                    {
                        return_value = EvaluationService.EvalToInteger(explode[1]).ToString();
                    }
                    else if (explode[0] == "double")
                    {
                        return_value = EvaluationService.EvalToDouble(explode[1]).ToString();
                    }
                    else
                    {
                        return_value = (EvaluationService.EvalToObject(explode[1])).ToString();
                    }



                    return return_value;
                }
                else
                {
                    try
                    {
                        // The table lookup uses the same masked value; any exception from it
                        // yields null instead of propagating.
                        return translator.entries.FindByValue(value & translator.bit_mask).translation;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }
    }
}
