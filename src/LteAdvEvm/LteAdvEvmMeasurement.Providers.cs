
/*
 * Exposes lazily built UI data providers for this measurement. An active carrier index and a trace
 * index come from DataDictionary. UL and DL user index providers exist for both the LTE and NBIoT
 * groups, and two-dimensional allocation providers are built from Evm.UiDataProviderKey values.
 * Each getter creates its provider on first access and caches it in a backing field, so later
 * reads return the same instance. User index providers combine ActiveCcProvider with an index key
 * and a count key, while allocation providers come from Provider(key). Each getter needs
 * DataDictionary, ActiveCcProvider or Provider to be usable when it is first read.
 */
using BriroDor.Instrument.Interfaces.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Interfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Vsa.Assets;
using System.Threading;
using System.Windows.Media.Animation;
using InstConfiguration = BriroDor.InternalSource.InstConfiguration;
using BriroDor.Vsa.LTE;
using LTE = BriroDor.Instrument.Interfaces.Vsa.LteAdvEvm;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// measurement class - operates as software for the LTE_ADV_EVM measurement domain
    /// </summary>
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement,
        Measurements.LteAdvEvmCommon.ILteAdvEvmCommon,
        ILteaMeasurementDisplay,
        ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        #region Providers

        /// <summary>
        /// The selected carrier index is bound to the "LteAdvEvmSelectedComponentCarrier" entry of
        /// DataDictionary, and the 5 is passed to NewProvider as given.
        /// </summary>
        public IUiDataProvider<int> ActiveCcIndexProvider
        {
            get
            {
                // EnsureInitialized runs the factory only while the field is null. If two threads
                // race, both may build a provider, but only the first stored instance is kept and
                // returned to both. A null result from the factory throws
                // InvalidOperationException.
                return LazyInitializer.EnsureInitialized(ref _activeCcIndexProvider,
                    () => SelectedCcIndexProvider.NewProvider(DataDictionary, "LteAdvEvmSelectedComponentCarrier", 5));
            }
        }

        public IUiDataProvider<int> ActiveTraceIndexProvider
        {
            // The trace index comes straight from DataDictionary, with no entry key named here.
            get { return LazyInitializer.EnsureInitialized(ref _activeTraceIndexProvider,
                    () => ActiveTraceProvider.NewProvider(DataDictionary)); }
        }

        // UL user ndex for included measurements
        public IValidUiDataProvider<int> UlUserIndexProvider
        {
            get
            {
                // The index key and count key are paired on ActiveCcProvider, so the user index is
                // resolved against the active carrier together with its UL count entry.
                return LazyInitializer.EnsureInitialized(ref _ulUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodLTE_UL_Index", "DemodLTE_UL_Count"));
            }
        }


        public IValidUiDataProvider<int> UlAutoUserIndexProvider
        {
            get
            {
                // Unlike UlUserIndexProvider, this uses AutoUserIndexProvider and adds the
                // "DemodLTERbAutoDetectEnabled" key on top of the same index and count keys.
                return LazyInitializer.EnsureInitialized(ref _ulAutoUserIndexProvider,
                    () => AutoUserIndexProvider.NewProvider(ActiveCcProvider, "DemodLTE_UL_Index", "DemodLTE_UL_Count", "DemodLTERbAutoDetectEnabled"));
            }
        }

        public IValidUiDataProvider<int> DlUserIndexProvider
        {
            get
            {
                return LazyInitializer.EnsureInitialized(ref _dlUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodLTE_DL_Index", "DemodLTE_DL_Count"));
            }
        }

        public IValidUiDataProvider<int> DlAutoUserIndexProvider
        {
            get
            {
                // The DL auto variant uses BoundedUserIndexProvider with separate auto index and
                // auto-decode count keys and no enable-flag key, unlike the UL auto provider.
                return LazyInitializer.EnsureInitialized(ref _dlAutoUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodLTE_DL_Auto_Index", "DemodLTE_Auto_Decode_DL_Count"));
            }
        }

        // allocation providers for included measurements

        public IValidUiDataProvider<ITwoDimIndex> PucchAllocProvider
        {
            get
            {
                // The allocation providers share the Provider(key) factory. Only the
                // Evm.UiDataProviderKey value differs, and each yields an ITwoDimIndex.
                return LazyInitializer.EnsureInitialized(ref _pucchAllocProvider, () => Provider(Evm.UiDataProviderKey.PucchAllocGetter));
            }
        }

        public IValidUiDataProvider<ITwoDimIndex> PuschAllocProvider
        {
            get
            {
                return LazyInitializer.EnsureInitialized(ref _puschAllocProvider, () => Provider(Evm.UiDataProviderKey.PuschAllocGetter));
            }
        }

        public IValidUiDataProvider<ITwoDimIndex> PdschAllocProvider
        {
            get
            {
                return LazyInitializer.EnsureInitialized(ref _pdschAllocProvider, () => Provider(Evm.UiDataProviderKey.PdschAllocGetter));
            }
        }

        #endregion

        #region NBIoT

        public IValidUiDataProvider<int> UlNBIoTUserIndexProvider
        {
            get
            {
                // The NBIoT providers mirror the LTE ones, using DemodNBIoT keys on the same
                // ActiveCcProvider.
                return LazyInitializer.EnsureInitialized(ref _ulNBIoTUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodNBIoT_UL_Index",
                                                               "DemodNBIoT_UL_Count"));
            }
        }


        public IValidUiDataProvider<int> UlNBIoTAutoUserIndexProvider
        {
            get
            {
                // The enable-flag key here is the LTE one, "DemodLTERbAutoDetectEnabled", shared
                // with UlAutoUserIndexProvider.
                return LazyInitializer.EnsureInitialized(ref _ulNBIoTAutoUserIndexProvider,
                    () => AutoUserIndexProvider.NewProvider(ActiveCcProvider, "DemodNBIoT_UL_Index", "DemodNBIoT_UL_Count", "DemodLTERbAutoDetectEnabled"));
            }
        }


        public IValidUiDataProvider<ITwoDimIndex> PuschNBIoTAllocProvider
        {
            get
            {
                return LazyInitializer.EnsureInitialized(ref _puschNBIoTAllocProvider, () => Provider(Evm.UiDataProviderKey.PuschNBIoTAllocGetter));
            }
        }

        public IValidUiDataProvider<int> DlNBIoTUserIndexProvider
        {
            get
            {
                return LazyInitializer.EnsureInitialized(ref _dlNBIoTUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodNBIoT_DL_Index", "DemodNBIoT_DL_Count"));
            }
        }

        public IValidUiDataProvider<int> DlNBIoTAutoUserIndexProvider
        {
            get
            {
                // As with DlAutoUserIndexProvider, this DL auto variant uses the bounded factory
                // with auto index and auto-decode count keys.
                return LazyInitializer.EnsureInitialized(ref _dlNBIoTAutoUserIndexProvider,
                    () => BoundedUserIndexProvider.NewProvider(ActiveCcProvider, "DemodNBIoT_DL_Auto_Index", "DemodNBIoT_Auto_Decode_DL_Count"));
            }
        }

        public IValidUiDataProvider<ITwoDimIndex> PdschNBIoTAllocProvider
        {
            get
            {
                // Like the other allocation providers, this one is cached in its own field, so
                // each key gets a single instance.
                return LazyInitializer.EnsureInitialized(ref _pdschNBIoTAllocProvider, () => Provider(Evm.UiDataProviderKey.PdschNBIoTAllocGetter));
            }
        }
        #endregion

    }
}
