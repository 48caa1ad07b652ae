/*
 * Tests the module end to end through the stubs. The static constructor installs the site's
 * script, starts the app once for the whole class and records the RealNameObtained event's name.
 * Each test's constructor then clears that record and resets the page's callback id, so changes
 * made in one test do not carry into the next. Buttons are clicked through RunEvent, and results
 * are read from lblMessage and from the AjaxAnimation storyboard's state.
 */
using System;
using System.IO;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DotNetNuke;
using Xunit;

namespace DrariTor.DNNSilverlightModuleCS_Xap.Tests
{
    // One class, so that the tests share the one page script and site, and run one at a time.
    public class AppTests
    {
        static readonly Site site = new Site();
        static readonly App app = new App();
        static readonly Page page;
        static string realName;

        static AppTests()
        {
            site.PutScript();
            app.Start();
            page = (Page)app.RootVisual;
            page.RealNameObtained += (sender, e) => realName = ((NameObtainedEventArgs)e).RealName;
        }

        public AppTests()
        {
            realName = null;
            HtmlPage.Window.Eval("PageJS.CallbackID = '" + site.ModuleControlID + "'");
        }

        static string Click(string button)
        {
            app.RunEvent(() => ((Button)page.FindName(button)).PerformClick());
            return ((TextBlock)page.FindName("lblMessage")).Text;
        }

        static ClockState Animation()
        {
            return ((Storyboard)page.FindName("AjaxAnimation")).GetCurrentState();
        }

        [Fact]
        public void HelloShowsTheServersGreetingForTheNameSetByPageScript()
        {
            HtmlPage.Window.Eval("PageJS.UserName = 'Bob'");

            // The site builds its Hello reply as "Hello {Name} ({Description}), from the server!",
            // so this expects Name Bob and Description "Some Desc" in the page's request. The
            // animation must be stopped again once the answer arrives.
            Assert.Equal("Hello Bob (Some Desc), from the server!", Click("btnHello"));
            Assert.Equal(ClockState.Stopped, Animation());
        }

        [Fact]
        public void OnlineStatusGreetsTheLoggedInUserAndRaisesRealNameObtained()
        {
            // The site reads UserID and DisplayName on each GetUserInfo call, so setting them here
            // takes effect without running PutScript again.
            site.UserID = 7;
            site.DisplayName = "Ada Lovelace";

            Assert.Equal("Hello Ada Lovelace, I know who you are!", Click("btnOnlineStatus"));
            Assert.Equal("Ada Lovelace", page.UserName);
            Assert.Equal("Ada Lovelace", realName);
        }

        [Fact]
        public void OnlineStatusOfTheAnonymousUserRaisesNothing()
        {
            // -1 is the site's anonymous UserID. The constructor's reset of realName lets
            // Assert.Null show that the event was not raised.
            site.UserID = -1;

            Assert.Equal("You are not logged in.  I cannot speak to you!", Click("btnOnlineStatus"));
            Assert.Null(realName);
        }

        [Fact]
        public void AFailedServerCallShowsItsMessageAndStopsTheAnimation()
        {
            var console = new StringWriter();
            Console.SetOut(console);
            // A callback id other than the site's ModuleControlID makes CallControlMethod call
            // fail with "No module control has the callback id ...", which appears on the captured
            // standard output.
            HtmlPage.Window.Eval("PageJS.CallbackID = 'dnn$ctr1$Other'");

            Click("btnHello");

            Assert.Equal("ERROR: No module control has the callback id 'dnn$ctr1$Other'.", console.ToString().Trim());
            Assert.Equal(ClockState.Stopped, Animation());
        }

        [Fact]
        public void UncaughtErrorIsReportedToTheBrowserAndTheAppKeepsRunning()
        {
            var console = new StringWriter();
            Console.SetError(console);
            bool nextEventRan = false;

            // The exception goes to UnhandledException. The expected text shows double quotes
            // turned into single ones while the newline stays. The second RunEvent shows the
            // handler set Handled, since RunEvent otherwise rethrows and the test would stop at
            // the first call.
            app.RunEvent(() => throw new InvalidOperationException("Say \"hi\"\nand bye"));
            app.RunEvent(() => nextEventRan = true);

            Assert.StartsWith("Unhandled Error in Silverlight 2 Application Say 'hi'\nand bye", console.ToString());
            Assert.True(nextEventRan);
        }
    }
}
