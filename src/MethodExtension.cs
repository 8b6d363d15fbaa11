/*
 * Two extension helpers: one returns an existing component or adds it when absent, and one returns
 * the text after the last occurrence of a separator.
 */
using UnityEngine;
using UnityEngine.UI;
public static class MethodExtension
{
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T value = go.GetComponent<T>();
        if (null == value)
        {
            value = go.AddComponent<T>();
        }
        return value;
    }
    public static string GetSubString(this string str, string value)
    {
        string result = string.Empty;
        // Skips the whole separator. For example, "a/b/c" with "/" gives "c", and "a::b" with "::"
        // gives "b". With no match, str comes back unchanged.
        int index = str.LastIndexOf(value) ;
        if (index < 0)
        {
            result = str;
        }
        else
        {
            result = str.Substring(index + value.Length);
        }
        return result;
    }
}
