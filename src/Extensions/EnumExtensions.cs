/*
 * Reads the Name of the DisplayAttribute on an enum member, returning an empty string for non-enum
 * values, for members without the attribute, or when Name is null.
 */
using System.Globalization;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace TestMaker.Framework.Extensions;

public static class EnumExtensions
{
    public static string GetDescription<T>(this T e) where T : IConvertible
    {
        if (e is Enum)
        {
            var type = e.GetType();

            // Scans the defined values for the one equal to e; an undefined value, such as a
            // number cast to the enum, never matches and yields an empty string.
            foreach (var value in Enum.GetValues(type))
            {
                if (value.Equals(e))
                {
                    var memberInfo = type.GetMember(type.GetEnumName(value));
                    if (memberInfo[0].GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() is
                        DisplayAttribute displayAttribute)
                        return displayAttribute.Name ?? string.Empty;
                }
            }
        }

        return string.Empty;
    }
}
