/*
 * Connects DalvaTor instruments and keeps the live ones. One serial data provider is shared by all units on a port.
 * Devices is the very list kept in RootWorkItem.State["Devices"] (data logging, scripting and macros read it).
 * A timer polls every device, so ValidPoll and Alarm flow; a device that stops answering is reported offline,
 * and online again when it answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Cyvira.Infrastructure;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.DataProviders;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI;

namespace GalnoNex.DalvaTor
{
    public class DeviceFactory : IDisposable
    {
        private const int MissedPollsOffline = 3;

        private readonly Dictionary<int, SerialDataProvider> _providers = new Dictionary<int, SerialDataProvider>();
        private readonly Dictionary<IDevice, int> _missedPolls = new Dictionary<IDevice, int>();
        private readonly System.Timers.Timer _pollTimer = new System.Timers.Timer(1000) { AutoReset = false };
        private bool _disposed;

        public event EventHandler OnDeviceOnline;
        public event EventHandler OnDeviceOffline;

        public DeviceFactory(WorkItem rootWorkItem)
        {
            MeasurementParameter.Evaluator = EvaluationService.EvalToString;
            try
            {
                DeviceSettings.LoadFromFile();
            }
            catch (Exception ex)
            {
                DebugLogger.Log("Unable to load the device settings:", ex);
            }

            // The live devices of an earlier run are gone: the list starts empty and is saved empty.
            rootWorkItem.State["Devices"] = Devices;
            _pollTimer.Elapsed += (o, e) => PollDevices();
            _pollTimer.Start();
        }

        public List<IDevice> Devices { get; } = new DeviceList();

        /// <summary>
        /// Connects the unit <paramref name="identifier"/> on COM<paramref name="port"/>, or returns it when already connected.
        /// </summary>
        public IDevice GetDevice(string identifier, int port, int baud)
        {
            lock (Devices)
            {
                IDevice known = Devices.FirstOrDefault(d => d.DeviceIdentifier == identifier && d.COMPort == port);
                if (known != null)
                    return known;
            }

            DalvaTor device = Attach(identifier, port, baud);
            if (!device.Validate())
                throw new Exception("No device answered at " + identifier + " on COM" + port + ".");
            device.LoadAllAddresses();
            device.Characterize();
            device.LoadGasTable();

            lock (Devices) Devices.Add(device);
            RememberPort(port);
            OnDeviceOnline?.Invoke(device, EventArgs.Empty);
            return device;
        }

        /// <summary>
        /// True when the unit <paramref name="identifier"/> answers on COM<paramref name="port"/>.
        /// </summary>
        public bool Answers(string identifier, int port, int baud)
        {
            return Attach(identifier, port, baud).Validate();
        }

        public void RemoveDevice(IDevice device)
        {
            if (device == null)
                return;
            (device as DalvaTor)?.Unwire();
            lock (Devices)
            {
                Devices.Remove(device);
                _missedPolls.Remove(device);
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _pollTimer.Dispose();
            lock (Devices)
            {
                foreach (SerialDataProvider provider in _providers.Values)
                    provider.Dispose();
                _providers.Clear();
            }
        }

        private DalvaTor Attach(string identifier, int port, int baud)
        {
            SerialDataProvider provider;
            lock (Devices)
            {
                if (!_providers.TryGetValue(port, out provider))
                    _providers[port] = provider = new SerialDataProvider(port, baud);
            }

            DalvaTor device = new DalvaTor(port) { DeviceIdentifier = identifier };
            device.Wire(provider);
            return device;
        }

        private static void RememberPort(int port)
        {
            if (DeviceSettings.StaticSettings.LastCOM == port)
                return;
            DeviceSettings.StaticSettings.LastCOM = port;
            try
            {
                Directory.CreateDirectory(Path.Combine(Application.StartupPath, "state"));
                DeviceSettings.SaveToFile();
            }
            catch (Exception ex)
            {
                DebugLogger.Log("Unable to save the device settings:", ex);
            }
        }

        private void PollDevices()
        {
            try
            {
                IDevice[] devices;
                lock (Devices) devices = Devices.ToArray();

                foreach (DalvaTor device in devices)
                {
                    MeasurementParameterList values = null;
                    try
                    {
                        values = device.Poll();
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.Log("Unable to poll " + device.WorkItemIdentifier + ":", ex);
                    }

                    int missed;
                    lock (Devices)
                    {
                        if (!Devices.Contains(device))
                            continue;
                        _missedPolls.TryGetValue(device, out missed);
                        _missedPolls[device] = values == null ? missed + 1 : 0;
                    }

                    if (values == null && missed + 1 == MissedPollsOffline)
                        OnDeviceOffline?.Invoke(device, EventArgs.Empty);
                    else if (values != null && missed >= MissedPollsOffline)
                        OnDeviceOnline?.Invoke(device, EventArgs.Empty);
                }
            }
            finally
            {
                if (!_disposed)
                    _pollTimer.Start();
            }
        }

        /// <summary>
        /// The device list as kept in the root state: it is saved with the state as an empty list, because live devices
        /// (with their providers and subscribers) belong to one run.
        /// </summary>
        [Serializable]
        private class DeviceList : List<IDevice>, ISerializable
        {
            public DeviceList()
            {
            }

            protected DeviceList(SerializationInfo info, StreamingContext context)
            {
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            }
        }
    }
}
