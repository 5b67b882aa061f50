/*
 * Wraps an embedded script-engine script so it can serve as a thread entry point, with any
 * exception it raises discarded. The script's log, if it has one, is closed when the script ends,
 * fails or is stopped.
 */
using ScriptDotNet;

namespace GalnoNex.ScriptingModule
{
    public class ScriptThread 
    {
    
        public ScriptDotNet.Script script;

        public void RunScript()
        {
            try
            {
                script.Execute();
            }
            catch
            {

            }
            finally
            {
                if (log != null)
                    log.Close();
            }

            
        }
        public System.IO.StreamWriter log;
        public string commands = "";
        public bool exiting = false;

    }
}
