/*
 * Exercises the device module end to end against simulated instruments reached through the shared
 * shell fixture. Connect asks the registered DeviceFactory for a unit on the fixture's port on the
 * UI thread, and the other test classes reuse it, along with NextPoll and Value, to wait for
 * readings. Each test drives a device through its own methods or through its window presenter. It
 * then waits for the next valid poll that shows the effect, rather than sleeping a fixed time.
 * Tests that change a setting put it back at the end or in a finally block, since the connected
 * devices are shared by every test in the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalnoNex.DalvaTor;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using GalnoNex.Infrastructure.Interface.ViewItems;
using Microsoft.JScript;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Xunit;

namespace GalnoNex.Tests
{
    /// <summary>The device module against the simulated instruments A (mass-flow controller) and B (meter) on COM3.</summary>
    [Collection("Shell")]
    public class DeviceTests
    {
        /// <summary>
        /// The fixture is shared by every class in the "Shell" collection, so anything left set on
        /// its devices carries into later tests.
        /// </summary>
        private readonly ShellFixture shell;

        public DeviceTests(ShellFixture shell) { this.shell = shell; }

        private DeviceFactory Factory => shell.Root.Items.Get<DeviceFactory>("DeviceFactory");

        /// <summary>
        /// GetDevice runs through shell.OnUi so the factory works on the UI thread; the cast means
        /// a result of another type throws InvalidCastException, and the C case below expects a
        /// refusal to surface from this call.
        /// </summary>
        internal static DalvaTor.DalvaTor Connect(ShellFixture shell, string unit) =>
            (DalvaTor.DalvaTor)shell.OnUi(() => shell.Root.Items.Get<DeviceFactory>("DeviceFactory").GetDevice(unit, ShellFixture.Port, 19200));

        /// <summary>The next valid poll of the device that satisfies the condition.</summary>
        internal static MeasurementParameterList NextPoll(IDevice device, Func<MeasurementParameterList, bool> until, int seconds = 15)
        {
            // The handler writes this before it sets the event, so once Wait returns true it holds
            // a poll that passed the condition.
            MeasurementParameterList seen = null;
            var got = new ManualResetEventSlim();
            // Polls that fail the condition are ignored; with the default of 15 seconds, no match
            // within 15000 ms fails the test with "no such poll came".
            EventHandler<DataEventArgs<MeasurementParameterList>> handler = (o, e) => { if (until(e.Data)) { seen = e.Data; got.Set(); } };
            device.ValidPoll += handler;
            // The finally removes the handler even when the assertion throws, so a timed-out wait
            // leaves no subscription on the shared device.
            try
            {
                Assert.True(got.Wait(seconds * 1000), "no such poll came");
                return seen;
            }
            finally { device.ValidPoll -= handler; }
        }

        /// <summary>
        /// Parses the parameter's CurrentValue text with double.Parse under the current culture; a
        /// non-numeric reading such as a gas name throws FormatException.
        /// </summary>
        internal static double Value(MeasurementParameterList poll, ParameterType type) => double.Parse(poll.FindByType(type).CurrentValue);

        [Fact]
        public void TwoInstrumentsOnOnePortAreConnectedNamedFromTheirRegistersAndAMissingAddressIsRefused()
        {
            // Both units share COM3 and must each get their own device object in the root's
            // "Devices" list, with an identifier of unit@port and a name starting with the model
            // read from the instrument.
            DalvaTor.DalvaTor a = Connect(shell, "A"), b = Connect(shell, "B");
            var devices = (List<IDevice>)shell.Root.State["Devices"];
            Assert.Contains(a, devices);
            Assert.Contains(b, devices);
            Assert.Equal("A@COM3", a.WorkItemIdentifier);
            Assert.StartsWith("MC-10SLPM", a.Name);
            Assert.StartsWith("M-500SCCM", b.Name);

            // An address with no instrument must throw with unit and port in the message, and must
            // leave no device for C in the list.
            Exception refused = Assert.ThrowsAny<Exception>(() => Connect(shell, "C"));
            Assert.Contains("C on COM3", refused.Message);
            Assert.DoesNotContain(devices, d => d.DeviceIdentifier == "C");
        }

        [Fact]
        public void RegisterTranslationGivesModelSerialControllerAndTotalizerUnits()
        {
            DalvaTor.DalvaTor a = Connect(shell, "A"), b = Connect(shell, "B");
            Assert.Equal("MC", a.DeviceInfo.ModelType);
            Assert.Equal(ParameterType.Mass, a.DeviceInfo.ControllerType);
            Assert.Equal("11111", a.DeviceInfo.SerialNumber);
            Assert.Equal("SL", a.MeasuredParameters.FindByType(ParameterType.Total).Units);
            Assert.Equal("M", b.DeviceInfo.ModelType);
            Assert.Equal("CC", b.MeasuredParameters.FindByType(ParameterType.Total).Units);

            // Register 77 carries the serial number's head; register 16's 0x20 makes a volume-only device an "L".
            DeviceRegisterList registers = new DeviceRegisterList();
            // Each register is copied into a new DeviceRegister, so the edits below change only
            // this list and leave device b's registers as they were.
            foreach (DeviceRegister r in b.registers) registers.Add(new DeviceRegister { location = r.location, value = r.value, mapped_name = r.mapped_name });
            registers.FindByLocation(77).value = 0x0100;
            registers.FindByLocation(17).value &= ~0x08;
            registers.FindByLocation(16).value |= 0x20;
            // Translates the edited copy directly, with no device involved, so the result depends
            // only on these register values.
            DeviceInfoContainer info = new RegisterTranslationService(registers).TranslateInfo();
            Assert.Equal("012222", info.SerialNumber);
            Assert.Equal("L", info.ModelType);
        }

        /// <summary>Opens the device's window, as a double-click in the Devices list does.</summary>
        private DeviceViewPresenter OpenWindow(DalvaTor.DalvaTor device)
        {
            // Single throws unless exactly one controlled work item of this controller type is
            // loaded.
            var module = shell.Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<ModuleController>>().Single();
            return shell.OnUi(() =>
            {
                // A wrapper is added only when none holds this device, so opening the same window
                // twice does not list the device twice.
                if (!ViewItemFactory.Factory.Devices.Any(d => d.InternalDevice == device))
                    ViewItemFactory.Factory.Devices.Add(new DeviceWrapper { InternalDevice = device });
                // The window work item is keyed by the device identifier, so a second call reuses
                // the existing one instead of adding another.
                DeviceViewWorkItem window = module.Items.Get<DeviceViewWorkItem>(device.WorkItemIdentifier) ?? module.Items.AddNew<DeviceViewWorkItem>(device.WorkItemIdentifier);
                window.Show(module.Workspaces["MainWorkspace"], device.WorkItemIdentifier);
                // Presenters with a disposed view are skipped, so a reused work item yields its
                // live presenter; Single throws if none or several remain.
                return window.Items.Select(i => i.Value).OfType<DeviceViewPresenter>().Single(p => !((System.Windows.Forms.Control)p.View).IsDisposed);
            });
        }

        [Fact]
        public void APollReachesTheDeviceWindowsPresenter()
        {
            DalvaTor.DalvaTor a = Connect(shell, "A");
            var polled = new ManualResetEventSlim();
            DeviceViewPresenter presenter = OpenWindow(a);
            // Only a poll carrying a Mass parameter sets the event, and the test fails if none
            // arrives within 10000 ms.
            presenter.OnPollCompleted += (o, e) => { if (e.Data.FindByType(ParameterType.Mass) != null) polled.Set(); };
            Assert.True(polled.Wait(10000));
            shell.OnUi(() => presenter.DoCloseView());
        }

        [Fact]
        public void SetPointGasAndTareReachTheInstrument()
        {
            DalvaTor.DalvaTor a = Connect(shell, "A");
            // Flow is first brought below 0.1 so the tare is taken at no flow; afterwards the mass
            // reading must sit within plus or minus 0.015.
            a.ChangeSetPoint(0);
            NextPoll(a, p => Value(p, ParameterType.Mass) < 0.1);
            a.Tare();
            NextPoll(a, p => Math.Abs(Value(p, ParameterType.Mass)) < 0.015);

            a.ChangeSetPoint(5.0);
            // Waits until flow has risen past 4.5, then requires the reported set point to equal
            // 5.0 to two decimal places.
            MeasurementParameterList poll = NextPoll(a, p => Value(p, ParameterType.Mass) > 4.5);
            Assert.Equal(5.0, Value(poll, ParameterType.SetPoint), 2);

            // Switches to argon and waits for the Gas parameter to read "Ar", then switches back
            // to Air so the shared instrument keeps its starting gas.
            a.SetGas(a.GasTable.Single(g => g.gas == "Ar"));
            NextPoll(a, p => p.FindByType(ParameterType.Gas).CurrentValue == "Ar");
            a.SetGas(a.GasTable.Single(g => g.gas == "Air"));
            // A set point of 11.0 must be refused with an exception; the final zero leaves the
            // instrument idle for later tests.
            Assert.ThrowsAny<Exception>(() => a.ChangeSetPoint(11.0));
            a.ChangeSetPoint(0);
        }

        [Fact]
        public void AnAlarmLimitCrossedRaisesTheDevicesAlarmAndTheWindowShowsALowOnesColourWhilePollsGoOn()
        {
            DalvaTor.DalvaTor a = Connect(shell, "A");
            DeviceViewPresenter window = OpenWindow(a);
            // Finds a label by Name among all controls under the window's view, on the UI thread;
            // Single throws if the name is missing or repeated.
            Func<string, System.Windows.Forms.Label> label = name => shell.OnUi(() => ShellFixture.All((System.Windows.Forms.Control)window.View).OfType<System.Windows.Forms.Label>().Single(l => l.Name == name));
            System.Windows.Forms.Label reading = label("PressureData"), temperatureReading = label("TemperatureData");
            MeasurementParameter pressure = a.MeasuredParameters.FindByType(ParameterType.Pressure);
            MeasurementParameter temperature = a.MeasuredParameters.FindByType(ParameterType.Temperature);
            var raised = new ManualResetEventSlim();
            EventHandler<DataEventArgs<MeasurementParameter>> handler = (o, e) => { if (e.Data.Type == ParameterType.Pressure) raised.Set(); };
            a.Alarm += handler;
            try
            {
                // A high limit of 1000 must stay quiet for 2.5 s, while a limit of 1 must raise
                // the Pressure alarm within 5 s and set AlarmType to High.
                pressure.HighAlarmValue = new Alarm { value = 1000 };
                Assert.False(raised.Wait(2500));
                pressure.HighAlarmValue = new Alarm { value = 1 };
                Assert.True(raised.Wait(5000));
                Assert.Equal(AlarmType.High, pressure.AlarmType);

                // Clearing the high limit and resetting the event means the next wait needs a
                // fresh alarm; a low limit of 1000 then gives AlarmType Low and turns the reading
                // the limit's blue.
                pressure.HighAlarmValue = null;
                raised.Reset();
                pressure.LowAlarmValue = new Alarm { value = 1000, color = System.Drawing.Color.Blue };
                Assert.True(raised.Wait(5000));
                Assert.Equal(AlarmType.Low, pressure.AlarmType);
                ShellFixture.Wait(() => shell.OnUi(() => reading.ForeColor) == System.Drawing.Color.Blue ? "low colour" : null, 5);
                // One further poll shows polling goes on while the alarm is active.
                NextPoll(a, p => true);

                // A second parameter's alarm colours its own reading; a click on the display clears both.
                temperature.LowAlarmValue = new Alarm { value = 1000, color = System.Drawing.Color.Red };
                ShellFixture.Wait(() => shell.OnUi(() => temperatureReading.ForeColor) == System.Drawing.Color.Red ? "second colour" : null, 5);
                // Two polls pass after both limits are cleared; Label has no public click method,
                // so the protected Control.OnClick is invoked by reflection before both readings
                // are checked for black.
                pressure.LowAlarmValue = temperature.LowAlarmValue = null;
                NextPoll(a, p => true);
                NextPoll(a, p => true);
                shell.OnUi(() => typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(reading, new object[] { EventArgs.Empty }));
                Assert.Equal(System.Drawing.Color.Black, shell.OnUi(() => reading.ForeColor));
                Assert.Equal(System.Drawing.Color.Black, shell.OnUi(() => temperatureReading.ForeColor));
            }
            finally
            {
                // Restores the shared device even when an assertion failed: handler removed, all
                // three limits cleared and the window closed.
                a.Alarm -= handler;
                pressure.HighAlarmValue = pressure.LowAlarmValue = temperature.LowAlarmValue = null;
                shell.OnUi(() => window.DoCloseView());
            }
        }

        [Fact]
        public void APollBeforeTheParametersAreLoadedGivesNothingThrowsWhenAskedToAndLogsEmptyFields()
        {
            // Built directly rather than through the factory, so its parameters are never loaded;
            // it is wired to a serial provider on the fixture's port.
            var unloaded = new DalvaTor.DalvaTor(ShellFixture.Port) { DeviceIdentifier = "Z" };
            unloaded.Wire(new GalnoNex.Infrastructure.Interface.DataProviders.SerialDataProvider(ShellFixture.Port));
            // Without parameters, Poll returns null, Poll(true) throws with a message about
            // loading, and Poll_Log gives the name followed by eight commas of empty fields.
            Assert.Null(unloaded.Poll());
            Assert.Contains("parameters are loaded", Assert.ThrowsAny<Exception>(() => unloaded.Poll(true)).Message);
            Assert.StartsWith(unloaded.Name + ",,,,,,,,", unloaded.Poll_Log());
        }

        [Fact]
        public void ACustomExpressionChangesAReadingAndABadOneReportsItsPlace()
        {
            DalvaTor.DalvaTor a = Connect(shell, "A");
            MeasurementParameter temperature = a.MeasuredParameters.FindByType(ParameterType.Temperature);
            try
            {
                // The expression multiplies the temperature by 100, so a reading above 2000 must
                // follow; the finally block sets an empty expression even when the wait fails.
                temperature.Expression = "value * 100";
                NextPoll(a, p => Value(p, ParameterType.Temperature) > 2000);
            }
            finally { temperature.Expression = string.Empty; }

            JScriptException bad = Assert.Throws<JScriptException>(() => EvaluationService.EvalToDouble("1 +\n (2 * )"));
            Assert.Equal(2, bad.Line);
            Assert.True(bad.Column > 1);
        }
    }
}
