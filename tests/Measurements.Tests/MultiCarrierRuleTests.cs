/*
 * Checks the rule that ties CarrierRefFreq to Center Frequency, driven by a DependencyResolver.
 * The resolver holds dependency infos built over parameters registered in a DataDictionary under
 * their key names. Each assignment to the center or to the carrier count lets the resolver update
 * the reference.
 */
using Common.DR;
using BriroDor.Measurements.NR5GCommon;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class MultiCarrierRuleTests
{
    // The carrier reference frequency follows the center frequency only with center frequency
    // auto on, a single component carrier and no offset.
    [Fact]
    public void CarrierReferenceFollowsCenterFrequencyOnlyForOneCarrierInAuto()
    {
        var dd = new DataDictionary();
        var center = new FrequencyParameter { Value = 1e9 };
        var carriers = new IntParameter { Value = 1 };
        var reference = new FrequencyParameter { Value = 1e9 };
        // The offset keeps its default value, and the first assertion shows that this default
        // counts as no offset.
        var offset = new FrequencyParameter();
        dd.Add("Center Frequency", center);
        dd.Add("CenterFreqOffset", offset);
        dd.Add("CenterFrequencyAuto", new BooleanParameter { Value = true });
        dd.Add("CarrierRefFreq", reference);
        dd.Add("NumComponentCarriers", carriers);
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(center, dd, null, nameof(AppCenterFrequencyDepInfo)));
        resolver.Add(new CarrierRefFrequencyDepInfo(dd));
        resolver.Add(new NumberOfComponentCarriersDepInfo(dd));

        center.Value = 2e9;
        Assert.Equal(2e9, reference.Value);

        // With two carriers the reference stays at 2e9 while the center moves to 3e9.
        carriers.Value = 2;
        center.Value = 3e9;
        Assert.Equal(2e9, reference.Value);

        carriers.Value = 1;
        offset.Value = 10e6;
        center.Value = 4e9;
        // The value 3e9 can only come from the center set during the two-carrier step. So the
        // reference is picked up again when the count returns to one while the offset is still
        // zero. The later move to 4e9 is not followed because the offset is now nonzero.
        Assert.Equal(3e9, reference.Value);
    }
}
