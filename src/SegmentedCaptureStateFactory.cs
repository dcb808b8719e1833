/*
 * Builds the instrument-state parameters that configure segmented capture: gate source, gate
 * on/off, start and stop delays, fixed gate length, gate count, and segment count and timeout
 * limits with their enable flags. The constructor creates every parameter first. It then narrows
 * which gate sources are enabled by default, adds the segment count parameter only when a SCPI
 * name is supplied, and last, if asked, binds SCPI command paths through SetupScpi. All parameters
 * are saved and recalled as instrument state.
 */
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Data;

namespace BriroDor.Measurements;


/// <summary>
/// Provides a state factory for <see cref="MeasurementSegmentedCapture"/> instances.
/// </summary>
internal class SegmentedCaptureStateFactory : StateFactoryBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SegmentedCaptureStateFactory"/> class.
    /// </summary>
    /// <param name="addScpi">Boolean to create scpi parameters from factory.</param>
    /// <param name="scpiName">Use this for setting the scpi mask string for the gate count scpi.</param>
    public SegmentedCaptureStateFactory(bool addScpi, string? scpiName = null) : base("SegmentedCaptureStateFactory")
    {
        // Typed as an enum parameter so its Members table can be edited below to choose which
        // trigger sources are enabled by default.
        _gateSource =
            new EnumParameter<TriggerSource>(true)
            {
                Key = "GateSource",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = TriggerSource.Hardware
            };

        _gateState =
            new BooleanParameter
            {
                Key = "GateState",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = false
            };

        // Range -1 to 0 keeps the start delay zero or negative. The default of -5e-6 is -5 µs,
        // moved in 1 µs steps, and the RpgProvider step is 0.01 µs.
        _gateDelay =
            new TimeParameter
            {
                Key = "GateDelay",
                MinValue = -1, MaxValue = 0,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = -5e-6,
                StepProvider = new ConstantStepProvider(1e-6),
                RpgProvider = new ConstantStepProvider(0.01e-6)
            };

        // The stop delay is the positive mirror of the start delay: range 0 to 1, default 5 µs,
        // with the same step sizes.
        _gateEndDelay =
            new TimeParameter
            {
                Key = "GateEndDelay",
                MinValue = 0, MaxValue = 1,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = 5e-6,
                StepProvider = new ConstantStepProvider(1e-6),
                RpgProvider = new ConstantStepProvider(0.01e-6)
            };

        // Range 0 to 1 with a 10 µs default; GateLengthState below is its enable flag, off by
        // default.
        _gateLength =
            new TimeParameter
            {
                Key = "GateLength",
                MinValue = 0, MaxValue = 1,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = 10e-6,
                StepProvider = new ConstantStepProvider(1e-6),
                RpgProvider = new ConstantStepProvider(0.01e-6)
            };

        _gateLengthState =
            new BooleanParameter
            {
                Key = "GateLengthState",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = false
            };

        // Accepts 1 to 10000 gates and defaults to 10. It gets a SCPI command only when a scpiName
        // is given.
        _gateCount =
            new IntParameter
            {
                Key = "GateCount",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = 10,
                MinValue = 1,
                MaxValue = 10000
            };

        _segmentCountState =
            new BooleanParameter
            {
                Key = "SegmentCountState",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = true
            };

        // Unlike the gate times, this allows 1 to 10000 with a default of 100, a step of 10 and an
        // RpgProvider step of 1.
        _segmentTimeout =
            new TimeParameter
            {
                Key = "SegmentTimeout",
                MinValue = 1, MaxValue = 10000,
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = 100,
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1)
            };

        _segmentTimeoutState =
            new BooleanParameter
            {
                Key = "SegmentTimeoutState",
                SaveRecallType = SaveRecallTypes.InstrumentState,
                DefaultValue = false
            };

        // Overrride the default enum member specification.
        List<TriggerSource> enabledMembers = new List<TriggerSource> {TriggerSource.Hardware,TriggerSource.IF, TriggerSource.Video};
        // Each Members entry's value is an EnumMemberInfo. Hardware, IF and Video end up enabled
        // by default, and every other TriggerSource member ends up disabled.
        foreach (DictionaryEntry entry in _gateSource.Members)
        {
            EnumMemberInfo memberInfo = (EnumMemberInfo)entry.Value;
            memberInfo.DefaultEnableState = enabledMembers.Contains((TriggerSource)memberInfo.EnumValue);
        }

        // With no scpiName, _segmentCount is never assigned and stays null, which is why its field
        // is nullable. When created, it allows up to 10,000,000 segments, far above GateCount's
        // 10000.
        if (scpiName != null)
        {
            // Do this last since it's not used by other platforms.
            _segmentCount =
                new IntParameter
                {
                    Key = "SegmentCount",
                    SaveRecallType = SaveRecallTypes.InstrumentState,
                    DefaultValue = 10,
                    MinValue = 1,
                    MaxValue = 10000000 
                };
        }

        // Create SCPI parameters
        if (addScpi)
        {
            // Runs after every parameter exists, so each SetScpiCommand call receives the objects
            // built above.
            SetupScpi(scpiName);
        }
    }

    /// <summary>
    /// Bracketed nodes in the paths are optional SCPI keywords. All segmented-acquisition paths
    /// share the SEGMented subtree.
    /// </summary>
    void SetupScpi(string? scpiName)
    {
        SetScpiCommand(_gateSource, "[:SENSe]:ACQuire:SEGMented:SOURce");
        SetScpiCommand(_gateState, "[:SENSe]:ACQuire:SEGMented[:STATe]");
        SetScpiCommand(_gateDelay, "[:SENSe]:ACQuire:SEGMented:DELay:STARt");
        SetScpiCommand(_gateEndDelay, "[:SENSe]:ACQuire:SEGMented:DELay:STOP");
        SetScpiCommand(_gateLength, "[:SENSe]:ACQuire:SEGMented:FIX:LENGth");
        SetScpiCommand(_gateLengthState, "[:SENSe]:ACQuire:SEGMented:FIX[:STATe]");
        SetScpiCommand(_segmentCount, "[:SENSe]:ACQuire:SEGMented:EVENts");
        SetScpiCommand(_segmentCountState, "[:SENSe]:ACQuire:SEGMented:EVENts:LIMit");
        SetScpiCommand(_segmentTimeout, "[:SENSe]:ACQuire:SEGMented:TIME");
        SetScpiCommand(_segmentTimeoutState, "[:SENSe]:ACQuire:SEGMented:TIME:LIMit");
        if (scpiName != null)
        {
            // The caller's name becomes a path node, so a scpiName of ABC yields
            // "[:SENSe]:ABC:GATE:COUNt".
            SetScpiCommand(_gateCount, $"[:SENSe]:{scpiName}:GATE:COUNt");
        }
    }


    #region Parameters

    IEnumParameter _gateSource;

    IParameter _gateState;

    IParameter _gateDelay;

    IParameter _gateEndDelay;

    IParameter _gateLength;

    IParameter _gateLengthState;

    IParameter _gateCount;

    IParameter _segmentCountState;

    IParameter _segmentTimeout;

    IParameter _segmentTimeoutState;

    /// <summary>
    /// Null unless the constructor received a scpiName.
    /// </summary>
    IParameter? _segmentCount;

    #endregion

}
