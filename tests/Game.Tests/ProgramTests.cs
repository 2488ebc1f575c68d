using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game as its own program, run by Program.Main and played with the virtual pad.
    /// </summary>
    [Collection("Game")]
    public class ProgramTests
    {
        [Fact]
        public void TrialRunGoesFromTheTitleThroughExitAndTheExitScreenToTheEnd()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "Game.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                UseShellExecute = false
            };
            start.Environment["VIRTUAL_GAMEPAD"] = "1";
            using (Process process = Process.Start(start))
            {
                try
                {
                    // Down four rows to Exit (Play, Controller, Credits, Buy Game, Exit).
                    string down = string.Concat(Enumerable.Repeat("stick 0 -1\nwait 0.2\nstick 0 0\nwait 0.2\n", 4));
                    process.StandardInput.Write("wait 6\ntap Start\nwait 1\n" + down + "tap A\nwait 1\ntap Start\n");
                    process.StandardInput.Close();
                    Assert.True(process.WaitForExit(60000));
                    Assert.Equal(0, process.ExitCode);
                }
                finally
                {
                    if (!process.HasExited)
                        process.Kill();
                }
            }
        }
    }
}
