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

    // Power vs time: with a relative threshold, a new relative threshold becomes the burst search
    // level and leaves the absolute threshold the user stored alone.
    [Fact]
    public void ThresholdOfOneTypeKeepsTheOtherTypesStoredValue()
    {
        var dd = new DataDictionary();
        var type = new EnumParameter<AbsRelType>(false) { Value = AbsRelType.REL };
        var level = new DoubleParameter();
        var abs = new AmplitudeParameter { Value = -20 };
        var rel = new RelativeAmplitudeParameter { Value = -10 };
        dd.Add("PvT_ThresholdType", type);
        dd.Add("PvT_ThresholdLvl", level);
        dd.Add("PvT_AbsAmpThresholdInputBuffer", abs);
        dd.Add("PvT_RelAmpThresholdInputBuffer", rel);
        var resolver = new DependencyResolver();
        resolver.Add(new PvT1xev.ThresholdLvlDepInfo(dd));
        resolver.Add(new PvT1xev.AbsAmplitudeThresholdLvlInputBufferDepInfo(dd));
        resolver.Add(new PvT1xev.RelAmplitudeThresholdLvlInputBufferDepInfo(dd));

        rel.Value = -25;

        Assert.Equal(-25, level.Value);
        Assert.Equal(-20, abs.Value);

        type.Value = AbsRelType.ABS;
        abs.Value = -30;

        Assert.Equal(-30, level.Value);
        Assert.Equal(-25, rel.Value);
    }

    // Power vs time: a reference level entered in the Rise view turns off that view's Y auto
    // scale, so the next auto pass keeps it, and leaves the RF envelope's auto scale on.
    [Fact]
    public void RiseReferenceLevelEditTurnsOffRiseAutoScale()
    {
        var dd = new DataDictionary();
        var refLevel = new AmplitudeParameter();
        var riseAuto = new BooleanParameter { Value = true };
        var envelopeAuto = new BooleanParameter { Value = true };
        dd.Add("PVT_YRefLevel_Rise", refLevel);
        dd.Add("PVT_YAutoScale_Rise", riseAuto);
        dd.Add("PVT_YAutoScale_RfEnv", envelopeAuto);
        new DependencyResolver().Add(new PvT1xev.YScaleRefLevelRiseDepInfo(dd));

        refLevel.Value = -5;

        Assert.False(riseAuto.Value);
        Assert.True(envelopeAuto.Value);
    }
}
