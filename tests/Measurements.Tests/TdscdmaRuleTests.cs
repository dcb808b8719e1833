using Common.DR;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class TdscdmaRuleTests
{
    enum Format { Auto, Qpsk, Psk8 }

    // A new spread code length snaps to a power of two, the code channel is clamped inside it,
    // and Mod Format reloads the format stored for that length and channel.
    [Fact]
    public void SpreadCodeLengthSnapsClampsChannelAndReloadsModFormat()
    {
        var dd = new DataDictionary();
        var length = new IntParameter { Value = 1 };
        var channel = new IntParameter { Value = 9 };
        var modFormat = new EnumParameter<object> { Value = Format.Auto };
        var formats = new EnumParameterArray { Size = 80 };
        dd.Add("Spread Code Length", length);
        dd.Add("Code Channel", channel);
        dd.Add("Code Channel State", new EnumParameter<object>());
        dd.Add("Mod Format", modFormat);
        dd.Add("Mod Format Array", formats);
        formats[3 * 16 + 7].Value = Format.Psk8;
        var resolver = new DependencyResolver();
        resolver.Add(new TdscdmaSpreadCodeLengthDepInfo(dd));
        resolver.Add(new TdscdmaCodeChannelDepInfo(dd));
        resolver.Add(new TdscdmaModFormatAdjustDepInfo(dd));

        length.Value = 5;

        Assert.Equal(8, length.Value);
        Assert.Equal(7, channel.Value);
        Assert.Equal(Format.Psk8, modFormat.Value);
    }
}
