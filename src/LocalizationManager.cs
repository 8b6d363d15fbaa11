 /*
  * Lazily created singleton that reads the text resource named by language into key-value pairs.
  * Each line splits at its first '='; lines without one are skipped, and a repeated key overwrites
  * the earlier value. GetValue returns null for unknown keys.
  */
 using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    private Dictionary<string, string> dic = new Dictionary<string, string>();

    private const string chinese = "Chinese";

    private const string english = "English";

    public const string language = "English";

    public LocalizationManager()
    {
        TextAsset text = Resources.Load<TextAsset>(language);
        string strText = text.text;
        string[] strs = strText .Split('\n');
        foreach (string str in strs)
        {
            if (string.IsNullOrEmpty(str)) continue;
            // Limiting the split to two keeps later '=' signs in the value: "a=b=c" maps a to
            // "b=c".
            string[] item = str.Split(new char[] { '=' }, 2);
            if (item.Length < 2) continue;
            dic[item[0]] = item[1];
        }
    }


    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    public string GetValue(string key)
    {
        if (!dic.ContainsKey(key))
        {
            return null;
        }
        string value = null;
        dic.TryGetValue(key,out value);
        return value;
    }
}
