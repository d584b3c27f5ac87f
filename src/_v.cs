/*
 * Null and emptiness checks, each defined in terms of the one before it.
 */
using System.Collections;

public static class _v
{
    public static bool isNotNull(object obj)
    {
        return obj != null;
    }

    public static bool isNull(object obj)
    {
        return !isNotNull(obj);
    }

    /// <summary>
    /// A string is empty only when it is "", an ArrayList only when Count is 0. Any other non-null
    /// object, even an empty array, counts as not empty.
    /// </summary>
    public static bool isNotEmpty(object obj)
    {
        if (isNotNull(obj))
        {
            if (obj is string)
            {
                return !"".Equals(obj);
            }
            if (obj is ArrayList)
            {
                return 0 != ((ArrayList)obj).Count;
            }
            return true;
        }
        return false;
    }

    public static bool isEmpty(object obj)
    {
        return !isNotEmpty(obj);
    }
}
