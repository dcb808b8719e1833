using Common.DR;
using BriroDor.Measurements.Cdp1xEvdo;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class Cdma1xEvdoRuleTests
{
    // The reverse long code mask shown in hex follows the integer mask: 11 upper-case digits,
    // all zeros below 0 and the 42-bit maximum above it.
    [Fact]
    public void LongCodeMaskHexFollowsIntegerMask()
    {
        var dd = new DataDictionary();
        var mask = new DoubleParameter();
        var hex = new StringParameter();
        dd.Add("ILongCodeMask", mask);
        dd.Add(RLNameStringResults.IHexString, hex);
        var resolver = new DependencyResolver();
        resolver.Add(new RLILongCodeMaskDepInfo(dd));
        resolver.Add(new RLIHexStrDepInfo(dd));

        mask.Value = 300;
        Assert.Equal("0000000012C", hex.Value);
        mask.Value = 4398046511103;
        Assert.Equal("3FFFFFFFFFF", hex.Value);
        mask.Value = -1;
        Assert.Equal("00000000000", hex.Value);
        mask.Value = 5e12;
        Assert.Equal("3FFFFFFFFFF", hex.Value);
    }
}
