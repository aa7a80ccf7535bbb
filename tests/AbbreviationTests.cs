/*
 * Checks AbbrevationUtility both ways: floats become short texts with a K or M suffix, and such
 * texts or plain digits read back as whole-number strings.
 */
using Xunit;
using static gamePlayScript;

public class AbbreviationTests
{
    [Theory]
    [InlineData(999f, "999")]
    [InlineData(2500000f, "2.50M")]
    public void Numbers_are_shortened_with_the_largest_unit_that_fits(float number, string text) =>
        Assert.Equal(text, AbbrevationUtility.AbbreviateNumber_float(number));

    /// <summary>
    /// 0.5K reads back as 0.5 × 1000 = 500.
    /// </summary>
    [Theory]
    [InlineData("1.23K", "1230")]
    [InlineData("0.5K", "500")]
    [InlineData("2.50M", "2500000")]
    [InlineData("42", "42")]
    public void Abbreviated_texts_and_plain_numbers_read_back(string text, string number) =>
        Assert.Equal(number, AbbrevationUtility.AbbreviateNumber_string(text));
}
