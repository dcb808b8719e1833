/*
 * Declares two contracts for the LTE-Advanced EVM measurement. One is an action handler that
 * copies a carrier's auto settings to manual. The other is a set of UI data providers for the
 * active carrier, trace, user indexes and allocation indexes.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    public interface ILteAdvActionHandlers
    {
        void CopyAutoToManual(int ccIndex);
    }

    public interface ILteAdvUserDataProviders
    {
        IUiDataProvider<IDataDictionary> ActiveCcProvider { get; }
        IUiDataProvider<int> ActiveCcIndexProvider { get; }
        IUiDataProvider<int> ActiveTraceIndexProvider { get; }
        // Returns the manual user index of the currently selected carrier
        IValidUiDataProvider<int> UlUserIndexProvider { get; }
        /// <summary>
        /// Each manual user index provider has an Auto twin, for uplink and downlink alike, and the
        /// NBIoT set below repeats this pairing.
        /// </summary>
        IValidUiDataProvider<int> UlAutoUserIndexProvider { get; }
        IValidUiDataProvider<int> DlUserIndexProvider { get; }
        IValidUiDataProvider<int> DlAutoUserIndexProvider { get; }

        // TDD
        IValidUiDataProvider<ITwoDimIndex> PucchAllocProvider { get; }
        IValidUiDataProvider<ITwoDimIndex> PuschAllocProvider { get; }
        IValidUiDataProvider<ITwoDimIndex> PdschAllocProvider { get; }

        // NBIoT
        IValidUiDataProvider<int>          UlNBIoTUserIndexProvider { get; }
        IValidUiDataProvider<int>          UlNBIoTAutoUserIndexProvider { get; }
        /// <summary>
        /// Allocations are exposed as ITwoDimIndex while user indexes are plain ints.
        /// </summary>
        IValidUiDataProvider<ITwoDimIndex> PuschNBIoTAllocProvider { get; }
        IValidUiDataProvider<int>          DlNBIoTUserIndexProvider { get; }
        IValidUiDataProvider<int>          DlNBIoTAutoUserIndexProvider { get; }
        IValidUiDataProvider<ITwoDimIndex> PdschNBIoTAllocProvider { get; }
    }
}
