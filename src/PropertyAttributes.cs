/*
 * Field-only inspector attributes that record when a field should be hidden or shown: always
 * hidden, by one named bool, by several named bools, or by a named enum matched against index
 * values. They only store their constructor arguments for drawing code to read. Each field may
 * carry at most one of each kind.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class HideAttribute : PropertyAttribute
{
}

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAttribute : PropertyAttribute
{
    public string boolName;
    public bool isShowWithTrue;

    public VisibilityWithBoolAttribute(string boolName, bool isShowWithTrue)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolsAttribute : PropertyAttribute
{
    public bool isShowWithTrue;
    public string[] boolNames;

    /// <summary>
    /// The flag comes first so that any number of bool field names can follow as params.
    /// </summary>
    public VisibilityWithBoolsAttribute(bool isShowWithTrue, params string[] boolNames)
    {
        this.isShowWithTrue = isShowWithTrue;
        this.boolNames = boolNames;
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithEnumAttribute : PropertyAttribute
{
    public string enumName;
    public bool isShowWithEqual;
    public int[] enumIndexs;

    /// <summary>
    /// Indexes are ints compared against the enum named by enumName; isShowWithEqual picks whether
    /// a match shows or hides the field.
    /// </summary>
    public VisibilityWithEnumAttribute(string enumName, bool isShowWithEqual, params int[] enumIndexs)
    {
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumIndexs = enumIndexs;
    }
}
