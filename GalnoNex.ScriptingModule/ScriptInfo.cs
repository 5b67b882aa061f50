namespace GalnoNex.ScriptingModule
{
    /// <summary>
    /// Run information handed to a code script as the object "Info"; StopScript sets Cancel.
    /// </summary>
    public class ScriptInfo
    {
        public bool Cancel { get; set; }
    }
}
