using System;
using System.Collections.Generic;

namespace GalnoNex.Infrastructure.Interface.Measurement
{
    /// <summary>
    /// The quantities an instrument reports. Some quantities go by several names;
    /// those names share one value (Volume = VolumetricFlow, Mass = MassFlow, Total = Totalizer).
    /// Value 0 is the non-measured DeviceStatus.
    /// </summary>
    public enum ParameterType
    {
        DeviceStatus = 0,
        Pressure,
        Temperature,
        VolumetricFlow,
        Volume = VolumetricFlow,
        MassFlow,
        Mass = MassFlow,
        FlowRate,
        SetPoint,
        Totalizer,
        Total = Totalizer,
        Gas
    }

    [Serializable]
    public class ParameterTypeList : List<ParameterType>
    {
        public ParameterTypeList() { }
        public ParameterTypeList(IEnumerable<ParameterType> types) : base(types) { }

        /// <summary>Column and message text for a type, e.g. "Volumetric Flow".</summary>
        public static string GetDescription(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.VolumetricFlow: return "Volumetric Flow";
                case ParameterType.MassFlow: return "Mass Flow";
                case ParameterType.SetPoint: return "Set Point";
                case ParameterType.FlowRate: return "Flow Rate";
                case ParameterType.DeviceStatus: return "Device Status";
                default: return type.ToString();
            }
        }

        /// <summary>True for numeric readings; Gas and DeviceStatus are text.</summary>
        public static bool IsQuantatative(ParameterType type)
        {
            return type != ParameterType.Gas && type != ParameterType.DeviceStatus;
        }
    }
}
