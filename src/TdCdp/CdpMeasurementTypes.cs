/*
 * Declares the types shared by the TdCdp measurement. The ICdpMeasurement contract joins two
 * auto-scaling request events with the measurement, state-machine, data-container, serializer,
 * disposal and IQ-capture interfaces, and adds a ScpiExtender, a SyncRoot object and a
 * DependencyResolver. The rest are marker and peak-search delegates and enums for demod-bit
 * format, marker trace, peak type and view. The TdEvm namespace has types with the same names but
 * different numbers, so the two sets cannot be swapped by value.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Common.DR;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// HEX_FORMAT is 0 and BINARY_FORMAT is 1. Only a ScpiName is given, with no GuiName.
    /// </summary>
    public enum DemodBitsFormatType
    {
        [ScpiName("HEX")]
        HEX_FORMAT = 0,
        [ScpiName("BINary")]
        BINARY_FORMAT = 1
    }

    /// <summary>
    /// The event is a plain EventHandler, so a handler gets only the sender and an EventArgs, no
    /// axis range.
    /// </summary>
    public interface IXAutoScalingRequester
    {
        event EventHandler XAutoScalingRequested;
    }

    public interface IYAutoScalingRequester
    {
        event EventHandler YAutoScalingRequested;
    }

    public interface ICdpMeasurement : IYAutoScalingRequester, IXAutoScalingRequester, IMeasurement, IMeasStateMachine, IDataContainer, IDataSerializerContainer, IDisposable, IIQCaptureMeasurement
    {
        ScpiExtender ScpiExtender { get; }

        object SyncRoot { get; }

        DependencyResolver DependencyResolver { get; }
    }

    public delegate void MarkerAllOffDel();

    public delegate void PeakSearchDel(int index);

    /// <summary>
    /// Values are explicit and not in declaration order (MagError 8, PhaseError 9, Evm 10, CDPower
    /// 18), so they serve as identifiers, not positions.
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("CDPower")]
        CDPower = 18,
        [ScpiName("CDError")]
        CDError = 19,
        [ScpiName("EVM")]
        Evm = 10,
        [ScpiName("MERRor")]
        MagError = 8,
        [ScpiName("PERRor")]
        PhaseError = 9,
        [ScpiName("SYMPower")]
        SymbolPower = 20,
        [ScpiName("POLar")]
        Polar = 21,
        /// <summary>
        /// From ComplexQ on no member has a ScpiName. ComplexQ is 22 and the rest count on from it:
        /// ComplexIQ is 23, up to IBw99 at 28.
        /// </summary>
        ComplexQ = 22,
        ComplexIQ,
        CDEfull,
        EVMSymbol,
        Symbols,
        BandPower,
        IBw99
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
    /// Numbering starts at 1, so the default 0 names no view.
    /// </summary>
    public enum ViewSelect
    {
        [ScpiName("CDPGraph")]
        CDPView = 1,
        [ScpiName("CDEGraph")]
        CDEView = 2,
        [ScpiName("IQERror")]
        ErrorVsTime = 3,
        [ScpiName("CDOMain")]
        CodeDomain = 4,
        [ScpiName("DBITs")]
        DemodBits = 5,
        [ScpiName("RESMetrics")]
        ResultMetrics = 6
    }
}
