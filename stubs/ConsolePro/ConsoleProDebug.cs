// Stand-in for Editor Console Pro's ConsoleProDebug (global namespace): there is no editor
// console; Clear does nothing.
public static class ConsoleProDebug
{
    public static void Clear()
    {
    }
}
