/*
 * Lets a view ask whether a source's change notifications are suspended.
 */
namespace Zendavio.Common.BusLa
{
    public interface IDisableable
    {
        bool IsDisabled { get; }
    }
}
