/*
 * Tests share static state such as App.ServerUrl, HOME and the phone, so parallel runs are turned
 * off. Start gives each test a new temp home before the phone starts, and WaitForAsync polls a
 * condition.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Inventur.Tests
{
    /// <summary>
    /// Starts the app on the phone stand-in with a new, empty private folder.
    /// </summary>
    static class TestApp
    {
        public static void Start()
        {
            string home = Path.Combine(Path.GetTempPath(), "inventur-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(home);
            // HOME is set before Phone.Start so the app starts in the empty folder.
            Environment.SetEnvironmentVariable("HOME", home);
            Phone.Start();
        }

        public static async Task WaitForAsync(Func<bool> condition)
        {
            // Polls at most 200 times, 50 ms apart, which is about ten seconds.
            for (int i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(50);
            }
            // Checks once more after the loop. On failure, the message shows the current screen.
            Assert.True(condition(), Phone.Screen());
        }
    }
}
