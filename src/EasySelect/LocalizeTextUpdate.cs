/*
 * Empty message type that is published to ask localized components to refresh.
 */
namespace EasySelect
{
    public class LocalizeTextUpdate
    {
    }
}
