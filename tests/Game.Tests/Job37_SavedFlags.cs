/*
 * Checks int flags that persist across a scene reset, where only the action whose key and value
 * match the saved flag fires. It also checks detection of a running streaming-tool process, which
 * stops counting once its event has played and counts again after a reset.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class Job37_SavedFlags : EngineTest
{
    [Fact]
    public void AWrittenFlagFiresItsMatchingActionOnceInTheNextScene()
    {
        // Each test points persistentDataPath at a fresh temporary directory, so flags written by
        // one test are not seen by another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var clear = Make<PlayerprefsIntWrite>(); clear.key = "GameClearFlg"; clear.value = 1;
        clear.Write();
        EngineLoop.Reset();                                  // next scene

        int shown = 0, other = 0, missing = 0;
        var a = Make<PlayerprefsIntAction>(); a.key = "GameClearFlg"; a.value = 1; a.autoPlay = true;
        a.execEvent.AddListener(() => shown++);
        var b = Make<PlayerprefsIntAction>(); b.key = "GameClearFlg"; b.value = 2; b.autoPlay = true;
        b.execEvent.AddListener(() => other++);
        var c = Make<PlayerprefsIntAction>(); c.key = "OyaziFlg"; c.value = 0; c.autoPlay = true;
        c.execEvent.AddListener(() => missing++);
        // The autoPlay actions run on this first step: only a's key and value match the saved
        // flag, while b's value differs and c's key was never written.
        EngineLoop.Step();
        // Calling Exec again after the autoplay run leaves shown at 1, so a matching action fires
        // only once.
        a.Exec();
        Assert.Equal((1, 0, 0), (shown, other, missing));
    }

    [Fact]
    public void StreamingToolIsSeenUntilItsEventHasPlayed()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var check = Make<ProcessCheckManager>();
        Assert.False(check.IsStreamToolStartUp());
        string obs = Path.Combine(Application.persistentDataPath, "obs64");
        // Copying /bin/sleep under the name obs64 gives a real process with that name that lives
        // for 30 seconds; this needs a Unix host.
        File.Copy("/bin/sleep", obs);
        File.SetUnixFileMode(obs, UnixFileMode.UserRead | UnixFileMode.UserExecute);
        using var tool = Process.Start(obs, "30");
        try
        {
            Assert.True(check.IsStreamToolStartUp());
            Assert.True(check.IsOBSStartUP());
            // After the event is marked as played, the tool no longer counts as started even
            // though the process is still running.
            check.UpdateEventState();
            Assert.True(check.IsPlayEvent());
            Assert.False(check.IsStreamToolStartUp());
            check.EventReset();                              // the reset lets the event play again
            Assert.True(check.IsStreamToolStartUp());
        }
        finally
        {
            // The process is killed in finally, so the sleep does not outlive a failed assertion.
            tool.Kill();
        }
    }
}
