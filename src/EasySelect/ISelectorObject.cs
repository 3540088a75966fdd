namespace EasySelect
{
    /// <summary>
    /// An object the selector can interact with.
    /// </summary>
    public interface ISelectorObject
    {
        void InteractStart();
        void InteractEnd();
    }
}
