using System.Globalization;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace TestMaker.Framework.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// Returns the Display name of an enum value, or an empty string for non-enums, values with no
    /// Display attribute, or a Display with no Name.
    /// </summary>
    public static string GetDescription<T>(this T e) where T : IConvertible
    {
        if (e is Enum)
        {
            var type = e.GetType();

            // The foreach casts each value to int, so enums with a non-int underlying type fail at
            // runtime here.
            foreach (int value in Enum.GetValues(type))
            {
                if (value == e.ToInt32(CultureInfo.InvariantCulture))
                {
                    var memberInfo = type.GetMember(type.GetEnumName(value));
                    if (memberInfo[0].GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() is
                        DisplayAttribute displayAttribute)
                        return displayAttribute.Name;
                }
            }
        }

        return string.Empty;
    }
}
