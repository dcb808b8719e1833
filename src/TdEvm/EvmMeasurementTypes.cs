/*
 * Declares the types shared by the TdEvm measurement: the IEvmMeasurement contract with its two
 * auto-scaling request events, marker and peak-search delegates, and enums for marker trace, peak
 * type and view. The names match those in the TdCdp namespace, but these are distinct types with
 * different numbers; for example, Evm is 7 here and 10 there.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Common.DR;

namespace BriroDor.Measurements.TdEvm
{
    public interface IXAutoScalingRequester
    {
        event EventHandler XAutoScalingRequested;
    }

    public interface IYAutoScalingRequester
    {
        event EventHandler YAutoScalingRequested;
    }

    public interface IEvmMeasurement : IYAutoScalingRequester, IXAutoScalingRequester, IMeasurement, IMeasStateMachine, IDataContainer, IDataSerializerContainer, IDisposable, IIQCaptureMeasurement
    {
        ScpiExtender ScpiExtender { get; }

        object SyncRoot { get; }

        DependencyResolver DependencyResolver { get; }
    }

    public delegate void MarkerAllOffDel();

    public delegate void PeakSearchDel(int index);

    /// <summary>
    /// The explicit values are MagError 5, PhaseError 6, Evm 7, then CDPower 22, RFEnvelope 23 and
    /// Polar 24. Q is 25 and the rest count on from it, Chip 26 through QChannel 32, none of them
    /// with a ScpiName.
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("POLar")]
        Polar = 24,
        [ScpiName("EVM")]
        Evm = 7,
        [ScpiName("MERRor")]
        MagError = 5,
        [ScpiName("PERRor")]
        PhaseError = 6,
        [ScpiName("CDPower")]
        CDPower = 22,
        /// <summary>
        /// The SCPI keyword for RFEnvelope is CAPTime, not a form of the member's own name.
        /// </summary>
        [ScpiName("CAPTime")]
        RFEnvelope = 23,
        Q = 25,
        Chip,
        IqMag,
        I,
        CADeviation,
        Summary,
        IChannel,
        QChannel
    }

    public enum TypeOfPeak
    {
        Min = 0,
        Max = 1,
        NextLow = 2,
        NextHigh = 3,
        NextLeft = 4,
        NextRight = 5
    }

    /// <summary>
    /// Numbering starts at 1. Here 4 and 5 are Summary and NumericResults, whereas in the TdCdp
    /// ViewSelect they are CodeDomain and DemodBits.
    /// </summary>
    public enum ViewSelect
    {
        [ScpiName("POLar")]
        IQPolar = 1,
        [ScpiName("ERRor")]
        ErrorVsTime = 2,
        [ScpiName("PGRaph")]
        CDPView = 3,
        [ScpiName("SUMMary")]
        Summary = 4,
        [ScpiName("NRESults")]
        NumericResults = 5
    }
}
