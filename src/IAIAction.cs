using System.Collections;

/// <summary>
/// A sequence step as AIActionManager runs it.
/// </summary>
public interface IAIAction
{
    bool Exec(AIActionManager manager);
    IEnumerator ExecAsync(AIActionManager manager);
    void Stop();
    void Rename();
}
