using UnityEngine;
using Xunit;

public class FormatTests
{
    [Fact]
    public void AmountsAndTimesAreFormattedAsTheLabelsShowThem()
    {
        var behaviour = new GameObject("Format").AddComponent<BaseBehaviour>();

        Assert.Equal("1000", behaviour.ChangeResourceAmountFormat(999.6));
        Assert.Equal("1.23m", behaviour.ChangeResourceAmountFormat(1234567));
        Assert.Equal("1000.00k", behaviour.ChangeResourceAmountFormat(999999));
        Assert.Equal("2.50aa", behaviour.ChangeResourceAmountFormat(2.5e15));
        Assert.Equal("01:02:05", BaseBehaviour.GetCorrectTimeFormat(3725));
        Assert.Equal("25:00:00", BaseBehaviour.GetCorrectTimeFormat(90000));
    }
}
