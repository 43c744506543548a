/*
 * Checks the amount and time formatters, and the data-table parsers under a foreign locale,
 * against fixed inputs.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class FormatTests
{
    [Fact]
    public void AmountsAndTimesAreFormattedAsTheLabelsShowThem()
    {
        // The formatter is an instance method of a component, so it is added to a fresh
        // GameObject.
        var behaviour = new GameObject("Format").AddComponent<BaseBehaviour>();

        // 999.6 rounds to 1000 with no suffix, while 999999 stays in thousands as 1000.00k instead
        // of becoming 1.00m.
        Assert.Equal("1000", behaviour.ChangeResourceAmountFormat(999.6));
        Assert.Equal("1.23m", behaviour.ChangeResourceAmountFormat(1234567));
        Assert.Equal("1000.00k", behaviour.ChangeResourceAmountFormat(999999));
        Assert.Equal("2.50aa", behaviour.ChangeResourceAmountFormat(2.5e15));
        // A suffix as the formatter writes it maps back to its amount.
        Assert.Equal("2.50ca", behaviour.ChangeResourceAmountFormat(2.5e168));
        Assert.Equal(1e168, BaseBehaviour.GetAmountFromPrefix("ca"));
        // 3725 s is 1 h 2 min 5 s, and 90000 s gives 25 hours, so hours do not roll over into
        // days.
        Assert.Equal("01:02:05", BaseBehaviour.GetCorrectTimeFormat(3725));
        Assert.Equal("25:00:00", BaseBehaviour.GetCorrectTimeFormat(90000));
    }

    // Rule: the data tables' numbers read the same on any device locale, and a percentage keeps all its digits.
    [Fact]
    public void DataTableAmountsAreReadWhateverTheLocale()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal mark, so each parser must still read '2.5' as two and
        // a half. For example, '2.5 k' gives 2500 and '+12%' gives 0.12.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(2500, TrophyTtParser.ParseGoal("2.5 k"));
            Assert.Equal(1.5, TrophyAcParser.ParseMultiplier("Hunting Profit x1.5"));
            Assert.Equal(1500, UpgradeAcParser.ParsePrice("EXP 1.5 k"));
            Assert.Equal(1500, UpgradeTtParser.ParsePrice("1.5 k"));
            Assert.Equal(0.12, UpgradeAcParser.ParseMultiplier("Sages effectiveness +12%"));
            Assert.Equal(0.12, UpgradeTtParser.ParseMultiplier("Sages effectiveness +12%"));
        }
        finally
        {
            // The culture is restored even when an assertion fails, so later tests keep the
            // original one.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
