/*
 * Evaluates a JScript statement string at run time through the Microsoft.JScript engine and
 * returns its result. Eval pushes a stack frame holding the statement and return value as locals,
 * runs the evaluation against a lazily created engine, then copies the locals back, and pops the
 * frame in a finally block. The engine field is not serialized, so a deserialized instance builds
 * a new engine on first use unless SetEngine supplies one.
 */
using System.Reflection;
using Microsoft.JScript;

[assembly: AssemblyVersion("0.0.0.0")]

namespace TelviMex.JsEval
{
    [System.Serializable]
    public class JsEvaluator : INeedEngine
    {
        public object item;
        public object window;

        [System.NonSerialized]
        private Microsoft.JScript.Vsa.VsaEngine engine;

        public JsEvaluator()
        {
        }

        [JSFunction(JSFunctionAttributeEnum.HasStackFrame)]
        public virtual object Eval(string statement)
        {
            object returnValue = null;
            // The frame declares slot 0 for the statement and slot 1 for the return value, which
            // the lines below read and write by index.
            StackFrame.PushStackFrameForMethod(this, new JSLocalField[] {
                new JSLocalField("statement", typeof(string).TypeHandle, 0),
                new JSLocalField("return value", typeof(object).TypeHandle, 1) },
                ((INeedEngine)this).GetEngine());
            try
            {
                object[] evaluatorVars = ((StackFrame)((INeedEngine)this).GetEngine().ScriptObjectStackTop()).localVars;
                evaluatorVars[0] = statement;
                evaluatorVars[1] = returnValue;

                object result = Microsoft.JScript.Eval.JScriptEvaluate(statement, null, ((INeedEngine)this).GetEngine());

                // The locals are read back from the top frame because the evaluated code may have
                // reassigned them. The evaluation result then replaces whatever slot 1 held.
                evaluatorVars = ((StackFrame)((INeedEngine)this).GetEngine().ScriptObjectStackTop()).localVars;
                statement = Convert.ToString(evaluatorVars[0], true);
                returnValue = evaluatorVars[1];
                returnValue = result;

                evaluatorVars = ((StackFrame)((INeedEngine)this).GetEngine().ScriptObjectStackTop()).localVars;
                evaluatorVars[0] = statement;
                evaluatorVars[1] = returnValue;
            }
            finally
            {
                ((INeedEngine)this).GetEngine().PopScriptObject();
            }
            return returnValue;
        }

        Microsoft.JScript.Vsa.VsaEngine INeedEngine.GetEngine()
        {
            // The engine is created lazily on the first GetEngine call.
            if (this.engine == null)
                this.engine = Microsoft.JScript.Vsa.VsaEngine.CreateEngineWithType(typeof(JsEvaluator).TypeHandle);
            return this.engine;
        }

        void INeedEngine.SetEngine(Microsoft.JScript.Vsa.VsaEngine engine)
        {
            this.engine = engine;
        }
    }
}
