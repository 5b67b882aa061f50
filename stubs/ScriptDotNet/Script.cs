// Stand-in for ScriptDotNet's Script: hands the work on to the Jint JavaScript engine.
// Only the members the program calls: Compile (syntax check), AddObject, AddType, AddBuildInObject
// (the type's public static methods become global functions, e.g. Sleep, DoEvents) and Execute.
using System;
using System.Linq;
using System.Reflection;
using Jint;
using Jint.Native;
using Jint.Runtime.Interop;

namespace ScriptDotNet
{
    public class Script
    {
        private readonly Engine _engine = new Engine(o => o.AllowClr());
        private readonly Prepared<Acornima.Ast.Script> _program;

        private Script(Prepared<Acornima.Ast.Script> program)
        {
            _program = program;
        }

        /// <summary>Parses the code; a syntax error throws.</summary>
        public static Script Compile(string code)
        {
            return new Script(Engine.PrepareScript(code));
        }

        public void AddObject(string name, object value)
        {
            _engine.SetValue(name, value);
        }

        public void AddType(string name, Type type)
        {
            _engine.SetValue(name, TypeReference.CreateTypeReference(_engine, type));
        }

        public void AddBuildInObject(Type type)
        {
            var reference = TypeReference.CreateTypeReference(_engine, type);
            foreach (var name in type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                         .Where(m => !m.IsSpecialName).Select(m => m.Name).Distinct())
                _engine.SetValue(name, reference.Get(name));
        }

        public object Execute()
        {
            return _engine.Evaluate(_program).ToObject();
        }
    }
}
