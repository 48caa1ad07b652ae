using System;
using System.Windows.Browser;
using System.Windows.Controls;
using DrariTor.DNNSilverlightModuleCS_Xap;

namespace Example
{
    // The host's part: the DotNetNuke page that shows the module's plug-in (see README).
    class Program
    {
        static void Main(string[] args)
        {
            var site = new DotNetNuke.Site();
            // Exactly two arguments log a user in: the first must parse as an int UserID
            // (int.Parse throws otherwise) and the second is the display name. Any other count
            // leaves the anonymous user with UserID -1.
            if (args.Length == 2)
            {
                site.UserID = int.Parse(args[0]);
                site.DisplayName = args[1];
            }
            site.PutScript();
            var app = new App();
            app.Start();
            var page = (Page)app.RootVisual;
            page.RealNameObtained += (sender, e) => Console.WriteLine("RealNameObtained: " + ((NameObtainedEventArgs)e).RealName);
            // The page script must carry the site's ModuleControlID as its callback id, or the
            // site answers every server call through its fail callback.
            HtmlPage.Window.Eval("PageJS.CallbackID = '" + site.ModuleControlID + "';");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Running inside RunEvent sends an uncaught exception to UnhandledException and
                // drains work queued with BeginInvoke before the label is read below.
                app.RunEvent(() =>
                {
                    if (page.FindName(line) is Button button)
                        button.PerformClick();
                    else
                        HtmlPage.Window.Eval(line);
                });
                Console.WriteLine(((TextBlock)page.FindName("lblMessage")).Text);
            }
            app.End();
        }
    }
}
