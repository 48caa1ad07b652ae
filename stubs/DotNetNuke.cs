// Stand-in for the DotNetNuke site that shows this module: it puts dnn.xmlhttp into the page's
// script and answers the module control's server-side methods.
using System;
using System.Windows.Browser;

namespace DotNetNuke
{
    public class Site
    {
        public string ModuleControlID { get; set; } = "dnn$ctr365$ViewDNNSilverlightModuleCS";

        // DotNetNuke's anonymous user has UserID -1.
        public int UserID { get; set; } = -1;

        public string DisplayName { get; set; }

        public void PutScript()
        {
            ScriptObject xmlhttp = HtmlPage.Window.CreateInstance("Object");
            xmlhttp.SetProperty("callControlMethod", new Action<string, string, ScriptObject, ScriptObject, ScriptObject>(CallControlMethod));
            ScriptObject dnn = HtmlPage.Window.CreateInstance("Object");
            dnn.SetProperty("xmlhttp", xmlhttp);
            HtmlPage.Window.SetProperty("dnn", dnn);
        }

        // success and fail are called with (payload, context, request).
        void CallControlMethod(string callbackID, string method, ScriptObject args, ScriptObject success, ScriptObject fail)
        {
            if (callbackID != ModuleControlID)
                fail.InvokeSelf(String.Format("No module control has the callback id '{0}'.", callbackID), null, null);
            else if (method == "Hello")
                success.InvokeSelf(String.Format("Hello {0} ({1}), from the server!", args.GetProperty("Name"), args.GetProperty("Description")), null, null);
            else if (method == "GetUserInfo")
            {
                ScriptObject user = HtmlPage.Window.CreateInstance("Object");
                user.SetProperty("UserID", UserID);
                user.SetProperty("DisplayName", DisplayName);
                success.InvokeSelf(user, null, null);
            }
            else
                fail.InvokeSelf(String.Format("The module control has no method '{0}'.", method), null, null);
        }
    }
}
