using System;
using System.ComponentModel;
using System.Reflection;

namespace ChartDyno.Model
{
    public static class DescriptionExtractor
    {
        /// <summary>
        /// The [Description] text of an enum value (a unit's text), or its name when it has none.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
