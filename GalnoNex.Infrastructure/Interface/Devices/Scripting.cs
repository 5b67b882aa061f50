using System;
using System.Collections.Generic;
using System.Reflection;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>A type whose listed methods scripts may call (found by its full name).</summary>
    public interface IScriptableObjects
    {
        List<MethodInfo> ScriptableMethods { get; }
    }

    /// <summary>Marks a method scripts may call; Description holds {n} placeholders for the parameters.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Method)]
    public class ScriptableMethodAttribute : Attribute
    {
        /// <summary>For the XmlSerializer that saves the scripts' commands (ScriptCommand.MethodAttribute).</summary>
        public ScriptableMethodAttribute() { }

        public ScriptableMethodAttribute(string name, string descriptionFormat)
        {
            Name = name;
            Description = descriptionFormat;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string[] ParameterDesc { get; set; }
    }
}
