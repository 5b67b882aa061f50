/*
 * Replays a timed list of device commands: AddItem parses each step, StartScript starts a
 * one-millisecond WinForms timer, and each tick raises DeviceCommand for the current step once its
 * time has passed since the start of the pass. At the end of the list the runner stops or restarts
 * from the first step, depending on the loop count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Shell
{
    public class ScriptRunner
    {
        private List<ScriptObject> scripts = new List<ScriptObject>();
        private System.Windows.Forms.Timer ScriptTimer = new System.Windows.Forms.Timer();

        [DllImport("kernel32.dll")]
        public static extern uint GetTickCount();

        public event EventHandler<DataEventArgs<string[]>> DeviceCommand;

        public ScriptRunner()
        {
            this.ScriptTimer.Interval = 1;
            this.ScriptTimer.Tick += new EventHandler(this.ScriptTimer_Tick);
        }

        private int loops_to_go = 0;
        private int CurIndex = 0;

        private int num_loops = 0;

        public int Loops
        {
            get { return num_loops; }
            set { num_loops = value; }
        }

        private int w_time = 0;

        public int Wait_Time
        {
            get { return w_time; }
            set { w_time = value; }
        }

        uint startTime = 0;
        
        private void ScriptTimer_Tick(object sender, EventArgs e)
        {
            // Unsigned subtraction keeps the elapsed milliseconds right across GetTickCount
            // wrapping.
            double Timeperiod = GetTickCount() - startTime;
            // With no steps added, this indexing throws on the first tick.
            ScriptObject step = scripts[CurIndex];

            double toCompare = (step.Time * 1000);
            // A step fires once elapsed time exceeds its time by 10 ms: Time 1.5 gives 1500, which
            // fires at 1510 ms.
            double comp_value = Timeperiod - 10;

            if (toCompare <= comp_value)
            {
                if (DeviceCommand != null)
                    DeviceCommand(this, new DataEventArgs<string[]>(new string[] { step.WorkIdentifier, step.Command }));

                CurIndex++;

                if (CurIndex >= scripts.Count)
                {
                    // With Loops 0, StartScript leaves -1; each end of list adds 2 and the restart
                    // subtracts 1, so the script repeats until StopScript.
                    if (Loops == 0)
                        loops_to_go += 2;

                    if (loops_to_go <= 0)
                    {
                        StopScript();
                        CurIndex = 0;
                    }
                    else
                    {
                        if (Wait_Time > 0)
                        {
                            // Runs on the UI thread, so the window does not respond during the
                            // wait.
                            Thread.Sleep(Wait_Time);
                        }
                        CurIndex = 0;
                        loops_to_go--;
                        startTime = GetTickCount();
                    }
                }
            }
        }    

        public void AddItem(string toAdd)
        {
            // Expects time:command:work identifier with the time in seconds; fewer than three
            // parts throws.
            string[] split_val = toAdd.Split(new char[] { ':' });

            string Time = split_val[0];
            string Command = split_val[1];
            string WrkIdent = split_val[2];

            scripts.Add(new ScriptObject(Double.Parse(Time), Command, WrkIdent));
        }

        public void StartScript()
        {
            startTime = GetTickCount();
            // The first pass is not counted: Loops 3 gives 2, so three passes in all.
            loops_to_go = num_loops - 1;
            ScriptTimer.Start();
        }

        public void StopScript()
        {
            ScriptTimer.Stop();
            CurIndex = 0;
        }
    }

    public class ScriptObject
    {
        public double Time;
        public string Command;
        public string WorkIdentifier;

        public ScriptObject(double Tm,string Com,string WrkIdent)
        {
            Time = Tm;
            Command = Com;
            WorkIdentifier = WrkIdent;
        }
    }
}
