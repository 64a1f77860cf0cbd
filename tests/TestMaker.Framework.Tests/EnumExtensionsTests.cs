/*
 * Checks that GetDescription returns the Display Name of an enum member for any underlying type.
 * It returns an empty string for a non-enum value, a member without the attribute, or an attribute
 * that has no Name.
 */
using System.ComponentModel.DataAnnotations;
using TestMaker.Framework.Extensions;
using Xunit;

namespace TestMaker.Framework.Tests;

public class EnumExtensionsTests
{
    public enum Genre
    {
        [Display(Name = "Science fiction")] SciFi,
        Poetry,
        /// <summary>
        /// Description is set but Name is not, and the result is still empty, so Description is not
        /// used as a fallback.
        /// </summary>
        [Display(Description = "No name")] Drama
    }

    /// <summary>
    /// A byte-backed enum shows the lookup does not assume int.
    /// </summary>
    public enum Size : byte
    {
        [Display(Name = "Small")] S,
        [Display(Name = "Large")] L
    }

    [Fact]
    public void GetDescription_ReturnsDisplayName_ForAnyUnderlyingType()
    {
        Assert.Equal("Science fiction", Genre.SciFi.GetDescription());
        Assert.Equal("Large", Size.L.GetDescription());
    }

    [Fact]
    public void GetDescription_ReturnsEmpty_ForNonEnumNoDisplayOrDisplayWithNoName()
    {
        Assert.Equal(string.Empty, 5.GetDescription());
        Assert.Equal(string.Empty, Genre.Poetry.GetDescription());
        Assert.Equal(string.Empty, Genre.Drama.GetDescription());
    }
}
