using System;
using System.IO;
using DrariTor.DNNSilverlightModuleCS_Xap;
using Xunit;

namespace DrariTor.DNNSilverlightModuleCS_Xap.Tests
{
    // One class, so that the tests share the one page and run one at a time.
    public class AppTests
    {
        static readonly App app = new App();

        static AppTests()
        {
            app.Start();
        }

        [Fact]
        public void UncaughtErrorIsReportedToTheBrowserAndTheAppKeepsRunning()
        {
            var console = new StringWriter();
            Console.SetError(console);
            bool nextEventRan = false;

            app.RunEvent(() => throw new InvalidOperationException("Say \"hi\"\nand bye"));
            app.RunEvent(() => nextEventRan = true);

            Assert.StartsWith("Unhandled Error in Silverlight 2 Application Say 'hi'\nand bye", console.ToString());
            Assert.True(nextEventRan);
        }
    }
}
