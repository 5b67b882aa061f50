/*
 * Wraps an embedded script-engine script so it can serve as a thread entry point, with any
 * exception it raises discarded.
 */
using ScriptDotNet;

namespace GalnoNex.ScriptingModule
{
    public class ScriptThread 
    {
    
        public ScriptDotNet.Script s;

        public void RunScript()
        {
            try
            {
                s.Execute();
            }
            catch
            {

            }

            
        }
        public string commands = "";
        public bool exiting = false;

    }
}
