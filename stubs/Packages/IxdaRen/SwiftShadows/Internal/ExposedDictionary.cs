// Stand-in for the shadow package's ExposedDictionary: a Dictionary with a key comparer.
using System.Collections.Generic;

namespace IxdaRen.SwiftShadows.Internal
{
    public class ExposedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public ExposedDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
        {
        }
    }
}
