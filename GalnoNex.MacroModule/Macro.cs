using System;
using System.Collections.Generic;

namespace GalnoNex.MacroModule
{
    /// <summary>
    /// A named list of window (work item) names; running it asks each module to show those windows.
    /// </summary>
    [Serializable]
    public class Macro
    {
        public string name;
        public List<string> work_item_names = new List<string>();

        public override string ToString()
        {
            return name;
        }
    }
}
