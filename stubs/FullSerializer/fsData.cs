// Stand-in for FullSerializer's fsData (a JSON value tree), written from the game's callers.

namespace FullSerializer
{
    /// <summary>
    /// One JSON value. Value is null, bool, long, double, string, List&lt;fsData&gt; or
    /// Dictionary&lt;string, fsData&gt;; the game only passes it on.
    /// </summary>
    public sealed class fsData
    {
        internal static readonly fsData Null = new fsData(null);

        internal readonly object Value;

        internal fsData(object _value)
        {
            Value = _value;
        }
    }
}
