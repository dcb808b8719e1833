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

    // With HSDPA/8PSK on, an edit to the array element of the current spread code length and code
    // channel (length 8, channel 3: element 51) is copied into Mod Format.
    [Fact]
    public void ModFormatArrayEditOfCurrentChannelSetsModFormat()
    {
        var dd = new DataDictionary();
        var modFormat = new EnumParameter<object> { Value = Format.Auto };
        var formats = new EnumParameterArray { Size = 80 };
        dd.Add("HSDPA/8PSK", new BooleanParameter { Value = true });
        dd.Add("Spread Code Length", new IntParameter { Value = 8 });
        dd.Add("Code Channel", new IntParameter { Value = 3 });
        dd.Add("Mod Format", modFormat);
        var resolver = new DependencyResolver();
        resolver.Add(new TdscdmaModFormatArrayDepInfo(formats, dd));

        formats[3 * 16 + 3].Value = Format.Psk8;

        Assert.Equal(Format.Psk8, modFormat.Value);
    }

    // Turning the code domain power Y autoscale back on refits the scale per division, though a
    // trace of range 100 already spans five to nine divisions of the manual 15: 20 fits eight.
    [Fact]
    public void CdpYAutoScaleOnRefitsScalePerDivision()
    {
        var trace = new SAListParameter<double> { Value = new SAListValue<double>(new double[] { 0, -100 }) };
        var refPos = new EnumParameter<BriroDor.Types.YRefPosition> { Value = BriroDor.Types.YRefPosition.YS_REFPOS_TOP };
        var evmAuto = new BooleanParameter();
        var evmDiv = new RelativeAmplitudeParameter { Value = 15 };
        var evm = new DependencyResolver();
        evm.Add(new TdEvm.YAutoScalingCdpDepInfo(evmAuto));
        evm.Add(new TdEvm.YScaleDivCdpDepInfo(evmDiv, new DoubleParameter(), refPos, evmAuto, trace));
        var cdpAuto = new BooleanParameter();
        var cdpDiv = new RelativeAmplitudeParameter { Value = 15 };
        var cdp = new DependencyResolver();
        cdp.Add(new TdCdp.YAutoScalingCdpDepInfo(cdpAuto));
        cdp.Add(new TdCdp.YScaleDivCdpDepInfo(cdpDiv, new DoubleParameter(), refPos, cdpAuto, new BooleanParameter(), trace));

        evmAuto.Value = true;
        cdpAuto.Value = true;

        Assert.Equal(new[] { 20.0, 20.0 }, new[] { evmDiv.Value, cdpDiv.Value });
    }
}
