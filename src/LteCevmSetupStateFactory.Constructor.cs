/*
 * Builds the factory for LTE CEVM setup states from a data dictionary, a SCPI root and a settings
 * object. The constructor copies the chosen options into its own settings instance and then hands
 * off to a private initializer. That initializer defines the data objects first, then does the
 * optional SCPI setup. For NB-IoT only the common part of that setup runs. Two read-only
 * properties expose the multi-carrier filter parameter and the SCPI extender.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Agilent.SAPhysics.Interfaces17;
using Agilent.TMFramework;
using SCPI = Keysight.Ccl.Api.UI.Scpi;
using MM = Keysight.Ccl.Api.UI.MenuModification;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Summary description for LteCevmSetupStateFactory
    /// </summary>
    public partial class LteCevmSetupStateFactory : StateFactoryBase
    {
        #region Member Variables

        private Keysight.Ccl.Api.UI.FixedAccuracy m_FixedAccuracy2 = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);

        #endregion Member Variables

        #region Properties

        /// <summary>
        /// Returns the backing parameter object itself, so every caller shares the factory's own
        /// instance.
        /// </summary>
        public IBooleanParameter MultiCarrierFilter
        {
            get { return m_MultiCarrierFilter; }
        }

        public Keysight.SA.AppCommon.ScpiExtender ScpiExtender
        {
            get { return _scpiExtender; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Construct LTE CEVM setup state factory. This class is the factory for setup
        ///  states (they set up the spectrum analyzer to measure a carrier)
        /// </summary>
        public LteCevmSetupStateFactory(IDataDictionary data,
                                        string scpiRoot,
                                        bool setScpi,
                                        LteCevmSetupStateFactorySettings settings,
                                        bool isNBIoT = false
                    )
                            : base("LteCevmSetupStateFactory")
        {
            // A fresh settings object is filled from the caller's one, so later reassignment of
            // the caller's settings properties does not affect this factory. A null settings
            // argument throws NullReferenceException at the first read.
            _settings = new LteCevmSetupStateFactorySettings();

            _settings.IncludeBandWidth = settings.IncludeBandWidth;
            _settings.EnableMcFilter = settings.EnableMcFilter;
            _settings.EnableSlotAnalysisBoundary = settings.EnableSlotAnalysisBoundary;
            _settings.IsPucchExtFormatEnabled = settings.IsPucchExtFormatEnabled;
            _settings.MaxMeasTimeInSlots = settings.MaxMeasTimeInSlots;
            _settings.MaxMeasOffsetInSlots = settings.MaxMeasOffsetInSlots;
            _settings.IncludeDecodeDciFormat = settings.IncludeDecodeDciFormat;
            _settings.IncludeDecodeRnti = settings.IncludeDecodeRnti;
            _settings.IncludePuschDecodeType = settings.IncludePuschDecodeType;
            _settings.IncludeHOM = settings.IncludeHOM;
            _settings.IncludeeMtc = settings.IncludeeMtc;

            // Runs only after _settings is filled, so the setup code it calls can read the copied
            // options.
            InitializeLteCevmSetupStateFactory(data, scpiRoot, setScpi, isNBIoT);
        }

        /// <summary>
        /// Initialize the LTE CEVM setup state factory
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scpiRoot"></param>
        /// <param name="setScpi"></param>
        private void InitializeLteCevmSetupStateFactory(IDataDictionary data, string scpiRoot, bool setScpi, bool isNBIoT)
        {
            DefineDataObjects(data);

            // With setScpi false, only the data objects are defined and no SCPI setup is done.
            if (setScpi)
            {
                SetScpiCommon(scpiRoot);
                
                // For example, setScpi true with isNBIoT true calls SetScpiCommon but skips
                // SetScpi.
                if (!isNBIoT)
                {
                    SetScpi(scpiRoot);
                }
            }
        }
        #endregion Constructor
    }
}
