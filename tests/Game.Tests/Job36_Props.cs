/*
 * Checks interactive props. A keypad compares typed digits with its list of codes and shows an
 * error or a success. A door swings a child object between zero and an open angle and can reverse
 * partway. A TV swaps between a normal and a noise display with sounds. A CPU's on/off state
 * drives a screen's texture offset and the emission colours of both objects over time.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job36_Props : EngineTest
{
    [Fact]
    public void PasscodeLockRejectsAWrongCodeThenOpensOnTheRightOne()
    {
        var pad = Make<PasscodeLockTool>();
        pad.inputLabel = Make<Text>();
        int opened = 0, door = 0;
        pad.passCodeList.Add(new PasscodeData { code = "042731", certificationEvent = new UnityEngine.Events.UnityEvent() });
        pad.passCodeList[0].certificationEvent.AddListener(() => door++);
        pad.complateEvent.AddListener(() => opened++);
        pad.errorSE = "Error"; pad.complateSE = "Open";
        EngineLoop.Step();

        // A partial entry is shown exactly as typed; the check only happens once six digits are
        // in.
        foreach (var c in "123") pad.AddValue(c.ToString());
        EngineLoop.Step();
        Assert.Equal("123", pad.inputLabel.text);
        // Six digits that match no entry show ERROR and play the errorSE group.
        foreach (var c in "456") pad.AddValue(c.ToString());
        EngineLoop.Step();
        Assert.Equal("ERROR", pad.inputLabel.text);
        Assert.Contains("Error", MasterAudio.PlayedSounds);

        // After the clear, the next six digits are checked as a new entry.
        pad.ClearValue();
        foreach (var c in "042731") pad.AddValue(c.ToString());
        EngineLoop.Step();
        Assert.Equal("SUCCESS", pad.inputLabel.text);
        // A match fires the matching entry's certificationEvent and the general complateEvent
        // exactly once each.
        Assert.Equal((1, 1), (door, opened));
        // Once complete, ClearValue no longer resets anything: the state stays COMPLATE and the
        // entered code is kept.
        pad.ClearValue();
        Assert.Equal(PasscodeLockTool.STATE.COMPLATE, pad.currentState);
        Assert.Equal("042731", pad.inputValue);
    }

    [Fact]
    public void DoorTvAndComputerSwitchTheirLooks()
    {
        var door = Make<SimpleDoorObject>();
        // The open pose rotates the leaf to 90 degrees about Y; the closed pose is zero.
        door.target = new GameObject("leaf"); door.open = new Vector3(0, 90, 0);
        var tv = Make<TVObject>();
        tv.displayNomal = new GameObject("show"); tv.displayNoize = new GameObject("noise");
        tv.seSwitch = "Switch"; tv.seNoize = "Noise";
        var cpu = Make<CPU_States>("cpu");
        cpu.gameObject.AddComponent<MeshRenderer>().material = new Material((Shader)null);
        Make<Transform>("Cooler 1", cpu.gameObject); Make<Transform>("Cooler 2", cpu.gameObject);
        var screen = Make<MeshRenderer>("screen"); screen.material = new Material((Shader)null);
        screen.gameObject.AddComponent<Screen_State>();
        EngineLoop.Step();
        Assert.False(tv.displayNoize.activeSelf);

        door.Toggle();
        EngineLoop.Step(15);
        // After 15 frames the swing is only partway, and a second Toggle flips isOpen back at
        // once.
        door.Toggle();                    // turns back from mid-swing
        Assert.False(door.isOpen);
        // Thirty-one frames are enough for the leaf to return to zero, and also for a full swing
        // from closed to open below.
        EngineLoop.Step(31);
        Assert.Equal(Vector3.zero, door.target.transform.localEulerAngles);
        door.Toggle();
        EngineLoop.Step(31);
        Assert.Equal(90f, door.target.transform.localEulerAngles.y, 3);

        // Calling the noise display twice still leaves the noise group playing and only the noise
        // object active.
        tv.ShowNoizeDisplay(); tv.ShowNoizeDisplay();
        Assert.True(tv.displayNoize.activeSelf && !tv.displayNomal.activeSelf);
        Assert.True(MasterAudio.IsSoundGroupPlaying("Noise"));
        tv.ShowNomalDisplay();
        Assert.False(MasterAudio.IsSoundGroupPlaying("Noise"));
        // The three display calls together record three Switch or Noise plays, and switching back
        // to normal stops the noise loop.
        Assert.Equal(3, MasterAudio.PlayedSounds.FindAll(s => s == "Switch" || s == "Noise").Count);

        // Turning the CPU on starts a timeline on the screen: offset -0.372 with white emission
        // after one second, -0.186 after six seconds and -1 after eight.
        cpu.State = true;
        EngineLoop.Step(60);
        Assert.Equal(-0.372f, screen.material.mainTextureOffset.y);
        Assert.Equal(Color.white, screen.material.GetColor("_EmissionColor"));
        EngineLoop.Step(60 * 5);
        Assert.Equal(-0.186f, screen.material.mainTextureOffset.y);
        EngineLoop.Step(60 * 2);
        Assert.Equal(-1f, screen.material.mainTextureOffset.y);          // the third image from second 7
        // Switching off turns the emission of both the screen and the CPU's own renderer black on
        // the next frame.
        cpu.State = false;
        EngineLoop.Step();
        Assert.Equal(Color.black, screen.material.GetColor("_EmissionColor"));
        Assert.Equal(Color.black, cpu.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }
}
