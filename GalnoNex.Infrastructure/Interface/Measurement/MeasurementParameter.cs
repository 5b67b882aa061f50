using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface.Measurement
{
    public enum AlarmType { None, Low, High }

    /// <summary>An alarm limit and the colour the display shows while it is tripped.</summary>
    [Serializable]
    public class Alarm
    {
        public double value;
        public Color color;
    }

    /// <summary>
    /// One quantity of an instrument with its latest reading. Setting CurrentValue applies the
    /// custom Expression ("value" stands for the reading) and then checks the alarm limits.
    /// </summary>
    [Serializable]
    public class MeasurementParameter
    {
        /// <summary>Evaluates an expression to text; set by GalnoNex.DalvaTor.EvaluationService.</summary>
        public static Func<string, string> Evaluator;

        [field: NonSerialized]
        public event EventHandler<DataEventArgs<Alarm>> Alarm;

        private readonly ParameterType _type;
        private readonly string _name, _format, _defaultUnits;
        private readonly double _scale;
        private readonly int _decimals;
        private string _units, _currentValue = string.Empty, _expression = string.Empty;
        private AlarmType _alarmType = AlarmType.None;

        public MeasurementParameter(ParameterType type, string name, string format, string units, double scale, int decimals)
        {
            _type = type; _name = name; _format = format; _units = _defaultUnits = units; _scale = scale; _decimals = decimals;
        }

        public ParameterType Type { get { return _type; } }
        public string Name { get { return _name; } }
        public string Format { get { return _format; } }
        public double Scale { get { return _scale; } }
        public int Decimals { get { return _decimals; } }
        public string Units { get { return _units; } set { _units = value; } }
        /// <summary>For a SetPoint, the quantity it controls.</summary>
        public ParameterType SubType { get; set; }
        public Alarm LowAlarmValue { get; set; }
        public Alarm HighAlarmValue { get; set; }
        public AlarmType AlarmType { get { return _alarmType; } }

        public string Expression
        {
            get { return _expression; }
            set { _expression = value ?? string.Empty; }
        }

        public string CurrentValue
        {
            get { return _currentValue; }
            set
            {
                string v = value ?? string.Empty;
                double d;
                bool numeric = TryParse(v, out d);
                if (_expression.Trim().Length > 0 && Evaluator != null && numeric)
                {
                    try
                    {
                        v = Evaluator(_expression.Replace("value", d.ToString("R", CultureInfo.InvariantCulture)));
                        numeric = TryParse(v, out d);
                    }
                    catch (Exception ex) { Trace.WriteLine("Unable to evaluate " + _expression + " for " + _name + ": " + ex.Message); }
                }
                _currentValue = v;

                Alarm tripped = null;
                _alarmType = AlarmType.None;
                if (numeric && LowAlarmValue != null && d < LowAlarmValue.value) { _alarmType = AlarmType.Low; tripped = LowAlarmValue; }
                else if (numeric && HighAlarmValue != null && d > HighAlarmValue.value) { _alarmType = AlarmType.High; tripped = HighAlarmValue; }
                EventHandler<DataEventArgs<Alarm>> handler = Alarm;
                if (tripped != null && handler != null)
                    handler(this, new DataEventArgs<Alarm>(tripped));
            }
        }

        /// <summary>Restores the units given at construction.</summary>
        public void RevertUnits()
        {
            _units = _defaultUnits;
        }

        /// <summary>Hands the alarm subscribers of the parameter being replaced on to this one.</summary>
        internal void TakeSubscribers(MeasurementParameter old)
        {
            if (old != null && old != this)
                Alarm += old.Alarm;
        }

        private static bool TryParse(string s, out double d)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
    }

    [Serializable]
    public class MeasurementParameterList : List<MeasurementParameter>
    {
        public MeasurementParameter FindByType(ParameterType type)
        {
            return Find(p => p.Type == type);
        }

        /// <summary>
        /// Replaces the parameter of the same type in place (same list position) or appends it.
        /// The replacement keeps the old parameter's Alarm subscribers (the device's), which are
        /// made only when the device is characterized or wired.
        /// </summary>
        public void SetByType(MeasurementParameter p)
        {
            int i = FindIndex(x => x.Type == p.Type);
            if (i < 0)
                Add(p);
            else
            {
                p.TakeSubscribers(this[i]);
                this[i] = p;
            }
        }
    }
}
