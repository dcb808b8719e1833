using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
#region DigitalVideoAcprCurrentCFMinMaxDepInfo

/// <summary>
/// 'Current' center frequency is used to track the 'active' center frequency.  The measurements layer
/// centralizes the calculation of the min max for CF which can be modified by spancfrelation, center channel frequency and RMS psuedo noise spans.
/// The acp measuement uses multiple center frequencies.  To support this for a measurement, there needs to be a way to handle clipping
/// values of mulitple ccomponents based on one center freq mode.  This class implements these requirements for this measurement.
/// </summary>
public class DigitalVideoAcprCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
{
    /// <summary> constructor </summary>
    /// <param name="dic"> data dictionary </param>
    public DigitalVideoAcprCurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic)
    {
    }

    /// <summary>
    /// overridden function for current cf min max minpoint manager adjustment
    /// </summary>
    protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
    {
        IFrequencyParameter centerFreq = _dic.SafeGet<IFrequencyParameter>("Center Frequency");

        IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
        IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");

        Hashtable platformDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
        var activeDatabase = _dic.SafeGet<ActiveDatabase>("ActiveDB");

        IFrequencyParameterArray arrayCarrierFrequency =
            _dic.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");

        IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");

        // Both casts throw if the platform database lacks these keys or holds non-double values.
        double carrierFreqCFDefault = (double) platformDatabase["CFDefault"];
        double freqmax = (double) platformDatabase["FreqMax"];

        // RF mode means the RF signal input on either RF input port; the 75-ohm and preselector flags
        // below are only true in that mode.
        var inRfInputMode = ((IDataObject) inputPort).Value.Equals(SignalInput.Rf);
        var onSecondRfPort = !((IDataObject) rfInputPort).Value.Equals(RfInputPort.RFINPUT1);
        var secRfInputPortOpted = (bool) platformDatabase["RFInput2_75ohm_Available"] & inRfInputMode & onSecondRfPort;
        var rfPreselectorAvailability = (bool) platformDatabase["RF Preselector Avail"] & inRfInputMode;

        if (inRfInputMode)
        {
            // In RF mode the span's upper limit follows clipMax, not the platform FreqMax; in
            // other modes FreqMax from the platform database is kept.
            freqmax = clipMax;
            if (span.Value > freqmax)
                span.Value = freqmax;
            // Span is clamped first because this limit uses half the span. With clipMax 3 GHz,
            // span 1 GHz and center 2.8 GHz, the center moves to 2.5 GHz so the right edge of the
            // span stays at clipMax.
            if (centerFreq.Value > clipMax - span.Value / 2)
                centerFreq.Value = clipMax - span.Value / 2;

            if (secRfInputPortOpted)
            {
                carrierFreqCFDefault = (double) platformDatabase["RF2_75ohm_CFDefault"];
            }
            else if (onSecondRfPort)
            {
                MessageLogger.Instance.PublishException(new InvalidOperationException(
                                               "The selected RF Input Port is not valid. Could not set center frequency."));
            }
        }    

        //center channel
        FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, clipMin, clipMax);
        // The default stays the platform CFDefault unless the 75-ohm second RF input is available
        // and selected in RF mode.
        centerFreq.DefaultValue = carrierFreqCFDefault;

        //carrier
        foreach (IFrequencyParameter carrierFreq in arrayCarrierFrequency)
        {
            // Every carrier gets the same limits as the center channel, so one center-frequency
            // mode clips all of them.
            FreqAdjUtilities.SafeSetMinMaxValue(carrierFreq, clipMin, clipMax);
        }

        //acpr span
        FreqAdjUtilities.SafeSetMinMaxValue(span, 10.0, freqmax);
    }
}
#endregion //DigitalVideoAcprCurrentCFMinMaxDepInfo
}
