// Stand-in for Microsoft.JScript (JScript .NET), which no package registry serves and Mono
// lacks. It holds only the members TelviMex.JsEval.JsEvaluator calls, and hands the evaluation
// of each statement to the Jint interpreter (NuGet package Jint).
using System;
using System.Collections.Generic;
using System.Reflection;
using Jint.Native;

namespace Microsoft.JScript
{
    /// <summary>
    /// An object that owns the engine its evaluations run in.
    /// </summary>
    public interface INeedEngine
    {
        Vsa.VsaEngine GetEngine();

        void SetEngine(Vsa.VsaEngine engine);
    }

    public enum JSFunctionAttributeEnum
    {
        HasStackFrame = 8,
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class JSFunctionAttribute : Attribute
    {
        public JSFunctionAttribute(JSFunctionAttributeEnum value)
        {
        }
    }

    /// <summary>
    /// Describes one slot of a stack frame's local variables.
    /// </summary>
    public class JSLocalField
    {
        public JSLocalField(string name, RuntimeTypeHandle handle, int slotNumber)
        {
        }
    }

    public class ScriptObject
    {
    }

    /// <summary>
    /// A method's frame on the engine's scope stack: its this object and its local variable slots.
    /// </summary>
    public class StackFrame : ScriptObject
    {
        public object[] localVars;

        internal object thisObject;

        public static void PushStackFrameForMethod(object thisObj, JSLocalField[] fields, Vsa.VsaEngine engine)
        {
            StackFrame frame = new StackFrame();
            frame.thisObject = thisObj;
            frame.localVars = new object[fields.Length];
            engine.PushScriptObject(frame);
        }
    }

    public sealed class Eval
    {
        /// <summary>
        /// Runs the source in the engine's interpreter. The public fields of the frame's this object
        /// are visible to the script as globals of the same names; the completion value comes back
        /// as a CLR value (a JavaScript boolean as System.Boolean, undefined as null).
        /// </summary>
        public static object JScriptEvaluate(object source, object unsafeOption, Vsa.VsaEngine engine)
        {
            Jint.Engine interpreter = engine.Interpreter;
            StackFrame frame = engine.ScriptObjectStackTop() as StackFrame;
            if (frame != null && frame.thisObject != null)
            {
                foreach (FieldInfo field in frame.thisObject.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    interpreter.SetValue(field.Name, field.GetValue(frame.thisObject));
                }
            }
            JsValue result = interpreter.Execute(Convert.ToString(source, true)).GetCompletionValue();
            return result.ToObject();
        }
    }

    public sealed class Convert
    {
        public static string ToString(object value, bool explicitOK)
        {
            return value == null ? "undefined" : value.ToString();
        }
    }
}

namespace Microsoft.JScript.Vsa
{
    /// <summary>
    /// Holds the scope stack and one interpreter whose globals persist between evaluations.
    /// </summary>
    public class VsaEngine
    {
        private readonly Stack<ScriptObject> scopes = new Stack<ScriptObject>();

        private Jint.Engine interpreter;

        internal Jint.Engine Interpreter
        {
            get
            {
                if (interpreter == null)
                    interpreter = new Jint.Engine();
                return interpreter;
            }
        }

        public static VsaEngine CreateEngineWithType(RuntimeTypeHandle callingTypeHandle)
        {
            return new VsaEngine();
        }

        internal void PushScriptObject(ScriptObject obj)
        {
            scopes.Push(obj);
        }

        public ScriptObject ScriptObjectStackTop()
        {
            return scopes.Peek();
        }

        public ScriptObject PopScriptObject()
        {
            return scopes.Pop();
        }
    }
}
