using System;

namespace FilterTool.Attributes
{
    /// <summary>
    /// Attribute for telling if field can be filtered
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterAbleAttribute : Attribute
    {
    }
}
