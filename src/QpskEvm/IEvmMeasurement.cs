/*
 * Contract for the QPSK EVM measurement. It combines the auto-scaling request, measurement, state
 * machine, data container, serializer container and disposal interfaces, and adds accessors for
 * the SCPI extender, a sync object, the auto-ranging flag and the dependency resolver.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Serialize;
    using global::Common.DR;
    using Keysight.SA.AppCommon;
    using System;

    public interface IEvmMeasurement : IYAutoScalingRequester, IMeasurement, IMeasStateMachine, IDataContainer, IDataSerializerContainer, IDisposable
    {
        ScpiExtender ScpiExtender { get; }
        object SyncRoot { get; }
        bool IsAutoRangingEnabled { get; }
        DependencyResolver DependencyResolver { get; }
    }
}
