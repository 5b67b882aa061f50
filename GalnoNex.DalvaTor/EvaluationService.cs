/*
 * Evaluates the JavaScript expressions of the translation table, the custom measurement expressions and their tests
 * (e.g. "value/10" after "value" was replaced by a reading) with Jint. A failed evaluation is reported as a
 * Microsoft.JScript.JScriptException carrying the message, line and column, as the callers expect.
 */
using System;
using Jint;
using Jint.Native;
using Jint.Runtime;
using Microsoft.JScript;

namespace GalnoNex.DalvaTor
{
    public static class EvaluationService
    {
        public static string EvalToString(string expression)
        {
            return TypeConverter.ToString(Evaluate(expression));
        }

        public static int EvalToInteger(string expression)
        {
            return TypeConverter.ToInt32(Evaluate(expression));
        }

        public static double EvalToDouble(string expression)
        {
            return TypeConverter.ToNumber(Evaluate(expression));
        }

        public static object EvalToObject(string expression)
        {
            return Evaluate(expression).ToObject();
        }

        private static JsValue Evaluate(string expression)
        {
            try
            {
                return new Engine().Evaluate(expression);
            }
            catch (JavaScriptException ex)
            {
                throw new JScriptException(ex.Message, ex.Location.Start.Line, ex.Location.Start.Column + 1, ex);
            }
            catch (Acornima.ParseErrorException ex)
            {
                throw new JScriptException(ex.Description, ex.LineNumber, ex.Column + 1, ex);
            }
            catch (JintException ex)
            {
                throw new JScriptException(ex.Message, 0, 0, ex);
            }
        }
    }
}
