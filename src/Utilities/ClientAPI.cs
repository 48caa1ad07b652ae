using System;
using System.Collections.Generic;
using System.Windows.Browser;

namespace DrariTor.DNNSilverlightModuleCS_Xap.Utilities
{
    public class ClientAPI
    {
        public delegate void ControlMethodDelegate(object payload, object context, object request);

        /// <summary>
        /// Cached after the first lookup so that later calls skip the script evaluation.
        /// </summary>
        static ScriptObject _xmlhttp;
        public static void InvokeControlMethod(string callbackID, string method, IDictionary<string, object> arguments, ControlMethodDelegate successFunc, ControlMethodDelegate failFunc)
        {
            //in case this was called outside of the service framework ajax.js was not yet loaded when dnn.xmlhttp was executed so we have to check to make sure it exists
            if (_xmlhttp == null)
                _xmlhttp = (ScriptObject)HtmlPage.Window.Eval("dnn.xmlhttp");
            // Arguments are passed as a plain script object, so page script reads each entry as a
            // property; a null dictionary is passed as null.
            _xmlhttp.Invoke("callControlMethod", callbackID, method, DictionaryToScriptObject(arguments), successFunc, failFunc);
        }

        static ScriptObject DictionaryToScriptObject(IDictionary<string, object> dict)
        {
            if (dict == null)
                return null;
            var scriptObject = HtmlPage.Window.CreateInstance("Object");
            foreach (var key in dict.Keys)
                scriptObject.SetProperty(key, dict[key]);
            return scriptObject;
        }
    }
}
