/*
 * A dictionary of inner dictionaries that is keyed by two levels. Reading an outer key through the
 * indexer adds an empty inner dictionary if none exists, so the result is never null.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> returnedValue = null;
            TryGetValue(key, out returnedValue);

            return returnedValue;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;
        TryGetValue(key1, out value);

        // An outer key that is missing returns false here and is not created.
        if (value == null)
        {
            return false;
        }
        return value.ContainsKey(key2);
    }
}
