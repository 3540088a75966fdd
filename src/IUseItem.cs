/// <summary>
/// An item that can be used from the hand.
/// </summary>
public interface IUseItem
{
    void Use();
}
