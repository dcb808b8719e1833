/*
 * Builds two per-trace parameter arrays, each TRACE_NUM long and saved with measurement state. One
 * holds the detector choice and the other holds the trace on/off state. The detector choice offers
 * five detectors, each with a display name and a SCPI token. Trace 1 defaults to Peak and trace 2
 * to Quasi Peak, and both traces default to on. Disabled messages come from the EMIReceiver
 * resource manager.
 */
using BriroDor.Types;
using System.Diagnostics.CodeAnalysis;
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Class is a Designer")]
[System.ComponentModel.DesignerCategory("")]
public class TraceStateFactory : StateFactoryBase
{
    /// <summary>
    /// Number of traces.
    /// </summary>
    public static readonly int TRACE_NUM = 2;

    private static readonly bool[] DefaultTraceStateArray = 
    {
        true, true
    };

    private static readonly Enum[] DefaultDetectorTypeArray = 
    {
        Detector.Peak, 
        Detector.QPeak
    };

    /// <summary>
    /// Constructor for the TraceStateFactory class
    /// </summary>
    public TraceStateFactory(
        DanMeasurement meas,
        IDataDictionary data,
        string measNode)
        : base(measNode + "TraceStateFactory")
    {
        // The resource manager is fetched first, because both loops below read the
        // measurement-running message from it.
        this.factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
        m_resources = factory.GetResourceManager("EMIReceiver");

        // Only the five detectors added below can be chosen. Each entry pairs a Detector value
        // with a display name and a SCPI token.
        EnumMemberInfoHashtable detectorChoices = new EnumMemberInfoHashtable();

        // PEAK
        EnumMemberInfo emi = new EnumMemberInfo(
            Detector.Peak, "Peak", "POSitive", 2, true, true);
        detectorChoices.Add(emi);

        // QUASI-PEAK
        emi = new EnumMemberInfo(
            Detector.QPeak, "Quasi Peak", "QPEak", 5, true, true);
        detectorChoices.Add(emi);

        // EMI-AVERAGE
        emi = new EnumMemberInfo(
            Detector.EAverage, "Emi Average", "EAVerage", 6, true, true);
        detectorChoices.Add(emi);

        // RMS-AVERAGE
        emi = new EnumMemberInfo(
            Detector.RAverage, "Rms Average", "RAVerage", 7, true, true);
        detectorChoices.Add(emi);

        // NEGATIVE
        emi = new EnumMemberInfo(
            Detector.Negative, "Neg Peak", "NEGative", 3, true, true);
        detectorChoices.Add(emi);

        m_detectorArray = new EnumParameterArray<Detector>(
            detectorChoices, true);

        m_detectorArray.Key             = NameStrings.TraceDetector;
        m_detectorArray.SaveRecallType  = SaveRecallTypes.Meas;
        // Size is set before the loop, so that indexes 0 to TRACE_NUM-1 exist when each element is
        // configured.
        m_detectorArray.Size            = TRACE_NUM;
        for (int i = 0; i < TRACE_NUM; ++i)
        {
            m_detectorArray[i].CustomerVisible      = true;
            m_detectorArray[i].DisabledErrorMessage = string.Empty;
            m_detectorArray[i].DisplayName          = string.Empty;
            m_detectorArray[i].FormatProvider       = null;
            m_detectorArray[i].Key = string.Empty;
            // Sets the value and the default together from DefaultDetectorTypeArray, so index 0
            // gets Peak and index 1 gets QPeak.
            m_detectorArray[i].Value = m_detectorArray[i].DefaultValue = DefaultDetectorTypeArray[i];
            // This later assignment replaces the empty message set a few lines above. Each element
            // therefore ends up with the measurement-running text.
            m_detectorArray[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
        }

        // Construct and layout a BooleanParameterArray
        m_traceStateArray                       = new BooleanParameterArray();
        m_traceStateArray.CustomerVisible       = true;
        // The element loop overrides this array-level false default with DefaultTraceStateArray,
        // so both traces start on.
        m_traceStateArray.DefaultValue          = false;
        m_traceStateArray.DisabledErrorMessage  = string.Empty;
        m_traceStateArray.Key                   = NameStrings.TraceState;
        m_traceStateArray.SaveRecallType        = SaveRecallTypes.Meas;
        m_traceStateArray.Size                  = TRACE_NUM;
        for (int i = 0; i < TRACE_NUM; ++i)
        {
            m_traceStateArray[i].CustomerVisible        = true;
            m_traceStateArray[i].DisabledErrorMessage   = string.Empty;
            m_traceStateArray[i].DisplayName            = string.Empty;
            m_traceStateArray[i].Value = m_traceStateArray[i].DefaultValue          = DefaultTraceStateArray[i];
            m_traceStateArray[i].FormatProvider         = null;
            m_traceStateArray[i].FormattedValue         = "Off";
            m_traceStateArray[i].Key = string.Empty;
            m_traceStateArray[i].WrapAround             = true;
            // As with the detectors, this replaces the empty disabled message set earlier in the
            // loop.
            m_traceStateArray[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
        }

    } // CTOR
    
    private IEnumParameterArray m_detectorArray;
    private IBooleanParameterArray m_traceStateArray;
    private BriroDor.InstInterfaces.ISAResourceManager m_resources;

    private ISAResourceManagerFactory factory;
} // TraceStateFactory
}
