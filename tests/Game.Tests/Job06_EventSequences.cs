/*
 * Tests AIActionManager sequences. An AIActionDataSet runs its actionData components in list
 * order, and a set owned by ONE is locked while a manager plays it. Sequences start from trigger
 * colliders, received events, Play calls or another sequence's restart step. Steps that wait (for
 * time, frames, an external event or a turn) keep the manager in PLAY until they finish. The frame
 * counts passed to EngineLoop.Step bracket when that happens.
 */
using UnityEngine;
using Xunit;

public class Job06_EventSequences : EngineTest
{
    /// <summary>
    /// Adds the step as a component under the set and appends it, so the order of the Step calls is
    /// the run order.
    /// </summary>
    static T Step<T>(AIActionDataSet set) where T : AIAction
    {
        var a = Make<T>(typeof(T).Name, set.gameObject);
        set.actionData.Add(a);
        return a;
    }

    /// <summary>
    /// The target starts inactive, so an ActionSetActive step shows visibly whether it ran.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void TriggerPlaysStepsInOrderWaitsAndHandsOnToTheNextSet()
    {
        var set = Make<AIActionDataSet>("Set");
        set.owner = AIActionDataSet.OWNER_TYPE.ONE;
        var show = Step<ActionSetActive>(set);
        show.setTarget = Hidden("Door");
        Step<ActionWait>(set).timeSec = 0.5f;
        var next = Make<AIActionDataSet>("Next");
        Step<ActionSetNextActionDataSet>(set).dataSet = next;
        var show2 = Step<ActionSetActive>(next);
        show2.setTarget = Hidden("Light");
        var trigger = Make<AIActionTrigger>("Trigger");
        trigger.dataSet = set;
        trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var npc = Make<AIActionManager>("Npc");
        // The NPC starts five units away, outside the trigger, so nothing plays at first.
        npc.transform.position = new Vector3(0, 0, 5);
        npc.gameObject.AddComponent<BoxCollider>();
        npc.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        EngineLoop.Step();
        Assert.Equal(AIActionManager.STATE.STOP, npc.actionState);
        var passer = new GameObject("Player"); // a collider without a manager passes through first
        passer.AddComponent<BoxCollider>();
        passer.AddComponent<Rigidbody>().isKinematic = true;
        EngineLoop.Step();
        passer.transform.position = new Vector3(0, 0, -5);

        // Entering the trigger starts the set: the door shows within two frames and the ONE-owned
        // set locks.
        npc.transform.position = Vector3.zero;
        EngineLoop.Step(2);
        Assert.True(show.setTarget.activeSelf);
        Assert.True(set.isLock);
        // The half-second wait ends between 22 and 42 frames after entry; only then does the next
        // set show the light and the first set unlock.
        EngineLoop.Step(20);
        Assert.False(show2.setTarget.activeSelf);
        EngineLoop.Step(20);
        Assert.True(show2.setTarget.activeSelf);
        Assert.False(set.isLock);
        EngineLoop.Step(3);
        Assert.Equal(AIActionManager.STATE.STOP, npc.actionState);
        Assert.Equal(1, npc.currentID);
    }

    [Fact]
    public void ReceiverHeldUntilReEnabledStartsTheSequenceAndTheStopKeyCansels()
    {
        var exec = Make<AIActionReciveExec>("Receiver");
        exec.eventID = 7;
        exec.isEnabled = false;
        var set = Make<AIActionDataSet>("Set", exec.gameObject);
        var wait = Step<ActionExternalEvent>(set);
        var show = Step<ActionSetActive>(set);
        show.setTarget = Hidden("Door");
        var manager = exec.gameObject.AddComponent<AIActionManager>();
        manager.actionDataSet = set;
        bool stopped = false;
        manager.actionStopEvent.AddListener(() => stopped = true);
        Make<ActionManagerStopInput>().manager = manager;
        var send = Make<AIActionReciveSend>("Sender");
        send.eventID = 7;
        EngineLoop.Step();

        send.Send();
        // Event 7 reaches a disabled receiver, which holds it instead of starting.
        EngineLoop.Step(2);
        Assert.True(exec.isHold);
        Assert.Equal(AIActionManager.STATE.STOP, manager.actionState);
        exec.SetEnabled(true);
        // Re-enabling the receiver releases the held event and starts the sequence.
        EngineLoop.Step(2);
        Assert.Equal(AIActionManager.STATE.PLAY, manager.actionState);
        // The Enter key, read by ActionManagerStopInput, cancels the running sequence, so
        // completing the pending wait afterwards does not let the door step run.
        Rewired.VirtualInput.Press("Enter");
        EngineLoop.Step();
        wait.isComplate = true;
        EngineLoop.Step(3);
        Assert.True(stopped);
        Assert.False(show.setTarget.activeSelf);
        Assert.Equal(AIActionManager.STATE.STOP, manager.actionState);
        set.isLock = true;                                  // a locked set is only logged
        manager.Action();
        Assert.Equal(AIActionManager.STATE.STOP, manager.actionState);
    }

    [Fact]
    public void NoSetAnEmptySetOrOneHeldByAnotherManagerDoesNotStart()
    {
        var first = Make<AIActionManager>("First");
        first.Play();                                       // no set is ignored
        var set = first.actionDataSet = Make<AIActionDataSet>("Set");
        set.owner = AIActionDataSet.OWNER_TYPE.ONE;
        first.Play();                                       // an empty set is only logged
        Assert.Equal(AIActionManager.STATE.STOP, first.actionState);
        Assert.False(set.isLock);
        var wait = Step<ActionExternalEvent>(set);
        var second = Make<AIActionManager>("Second");
        second.actionDataSet = set;
        EngineLoop.Step();
        // First locks the shared set; Second then asks for the set and stays stopped.
        first.Play();
        EngineLoop.Step();
        second.Play();
        EngineLoop.Step();
        Assert.Equal(AIActionManager.STATE.STOP, second.actionState);
        Assert.True(set.isLock);
        wait.isComplate = true;
        // Finishing the external event ends First's sequence and releases the lock.
        EngineLoop.Step(3);
        Assert.Equal(AIActionManager.STATE.STOP, first.actionState);
        Assert.False(set.isLock);
    }

    [Fact]
    public void RestartStepRestartsTheGivenManager()
    {
        var other = Make<AIActionManager>("Other");
        var oset = other.actionDataSet = Make<AIActionDataSet>("OSet", other.gameObject);
        var show = Step<ActionSetActive>(oset);
        show.setTarget = Hidden("Door");
        Step<ActionExternalEvent>(oset);
        var self = Make<AIActionManager>("Self");
        self.actionDataSet = Make<AIActionDataSet>("Set", self.gameObject);
        Step<ActionWaitFrame>(self.actionDataSet).waitFrame = 1;
        Step<ActionRestart>(self.actionDataSet).manager = other;
        EngineLoop.Step();
        // Other shows the door and then waits on its external event, which is never completed.
        other.Play();
        EngineLoop.Step(2);
        // Hiding the door again makes the restart visible, because in this test only Other's first
        // step shows the door.
        show.setTarget.SetActive(false);
        self.Play();
        // Self waits one frame, then its ActionRestart replays Other from the first step.
        EngineLoop.Step(6);
        Assert.True(show.setTarget.activeSelf);
        Assert.Equal(AIActionManager.STATE.STOP, self.actionState);
    }

    [Fact]
    public void LookAtStepTurnsWithItsEaseAndWaitsForTheTurn()
    {
        var m = Make<AIActionManager>("Npc");
        m.target = m.gameObject;
        m.actionDataSet = Make<AIActionDataSet>("Set", m.gameObject);
        var look = Step<ActionDoLookAt>(m.actionDataSet);
        look.lookTarget = new GameObject("Poster").transform;
        // From the origin facing +z, a target at (5, 0, 0) means a yaw of 90 degrees.
        look.lookTarget.position = new Vector3(5, 0, 0);
        look.moveTime = 1;
        look.ease = DG.Tweening.Ease.InBack; // winds back a little before turning
        EngineLoop.Step();
        m.Play();
        EngineLoop.Step(6);
        // eulerAngles.y lies in [0, 360), so a small backward turn below 0 reads between 300 and
        // 359.9.
        Assert.InRange(m.transform.eulerAngles.y, 300f, 359.9f);
        Assert.Equal(AIActionManager.STATE.PLAY, m.actionState);
        EngineLoop.Step(60);
        // With moveTime 1 the turn is over within these 66 frames and ends at 90 within one
        // degree, after which the step lets the manager stop.
        Assert.Equal(90f, m.transform.eulerAngles.y, 1f);
        Assert.Equal(AIActionManager.STATE.STOP, m.actionState);
    }
}
