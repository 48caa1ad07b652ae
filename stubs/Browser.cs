// Stand-in for Silverlight's HTML bridge (System.Windows.Browser): the page's script runs in Jint,
// which stands in for the browser's script engine.
using System.Linq;
using Jint;
using Jint.Native;
using Jint.Native.Object;
using Jint.Runtime;
using Jint.Runtime.Interop;

namespace System.Windows.Browser
{
    public sealed class ScriptableTypeAttribute : Attribute
    {
    }

    public sealed class ScriptableMemberAttribute : Attribute
    {
    }

    public static class HtmlPage
    {
        internal static readonly Engine Engine = new Engine();

        public static HtmlWindow Window { get; } = new HtmlWindow();

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            Engine.SetValue(scriptKey, instance);
        }
    }

    public class HtmlWindow : ScriptObject
    {
        internal HtmlWindow() : base(HtmlPage.Engine.Global)
        {
        }

        public object Eval(string code)
        {
            return Run(() => HtmlPage.Engine.Evaluate(code));
        }

        public ScriptObject CreateInstance(string typeName, params object[] args)
        {
            return (ScriptObject)Run(() => HtmlPage.Engine.Construct(typeName, args.Select(ToScript).ToArray()));
        }
    }

    public class ScriptObject
    {
        readonly ObjectInstance script;

        internal ScriptObject(ObjectInstance script)
        {
            this.script = script;
        }

        public object GetProperty(string name)
        {
            return Run(() => script.Get(name));
        }

        public void SetProperty(string name, object value)
        {
            Run(() => script.Set(name, ToScript(value)));
        }

        public object Invoke(string name, params object[] args)
        {
            return Run(() => HtmlPage.Engine.Call(script.Get(name), script, args.Select(ToScript).ToArray()));
        }

        public object InvokeSelf(params object[] args)
        {
            return Run(() => HtmlPage.Engine.Call(script, args.Select(ToScript).ToArray()));
        }

        // A script error shows in the browser's error console and reaches .NET as an
        // InvalidOperationException.
        internal static object Run(Func<JsValue> work)
        {
            try
            {
                return ToNet(work());
            }
            catch (JavaScriptException exception)
            {
                Console.Error.WriteLine(exception.Message);
                throw new InvalidOperationException(exception.Message, exception);
            }
        }

        // A script object, a function too, reaches .NET as a ScriptObject; other values as
        // string, double, bool or null.
        static object ToNet(JsValue value)
        {
            return value is ObjectInstance script ? new ScriptObject(script) : value.ToObject();
        }

        // A .NET delegate becomes a script function that calls it.
        internal static JsValue ToScript(object value)
        {
            if (value is ScriptObject scriptObject)
                return scriptObject.script;
            if (value is Delegate method)
                return new ClrFunction(HtmlPage.Engine, method.Method.Name, (self, args) =>
                    ToScript(method.DynamicInvoke(method.Method.GetParameters().Select((p, i) => i < args.Length ? ToNet(args[i]) : null).ToArray())));
            return JsValue.FromObject(HtmlPage.Engine, value);
        }
    }
}
