/*
 * Builds the averaging settings for the Power vs Time measurement on top of the shared average
 * factory and sets their defaults per measurement mode. The constructor stores the mode and calls
 * Initialize. Initialize adjusts the inherited average number and average state, then replaces the
 * average type parameter with an enum chosen by mode. Only after that does SetupScpi bind the
 * average type to the measurement node and, when one is given, to the alias node. NameStringAvg
 * supplies the key the average type is registered under.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA;


namespace BriroDor.Measurements.PvT {

    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryAverage : AverageStateFactory {

        #region Definition of Parameters
        /// <summary>
        /// Define Parameters
        /// </summary>

        private MeasMode m_MeasMode;
        /// <summary>
        /// These three are created only for the BtLePacket and BtLeFrequency2 modes; for every
        /// other mode they stay null.
        /// </summary>
        protected IEnumParameter m_gsmAverageMode;
        protected IEnumParameter m_gsmTraceAverageMode;
        protected IEnumParameter m_gsmLimitMaskMode;

        #endregion

        #region Constructors

        #region StateFactoryAverage
        /// <summary>
        /// StateFactoryAverage
        /// </summary>
        public StateFactoryAverage(BriroDor.InstInterfaces.IDataDictionary data, string measNode, MeasMode measMode, string aliasNode = null)
            : base(data, measNode, aliasNode) {
                
                // Store input arguments
                m_MeasMode = measMode;
                
                // Initialize parameters.
                Initialize();
                
                // Attach SCPI adapter.
                SetupScpi(measNode);
            // If alias exists, attach SCPI adapter.
            if (aliasNode != null) {
                // The alias gets its own AVERage:TYPE command bound to the same parameter, so
                // either node reads and writes one shared value.
                SetupScpi(aliasNode);
            }
        }
        #endregion
        #endregion

        #region Private Initialize, SetupScpi

        /// <summary>
        /// Initialize Parameter
        /// </summary>
        private void Initialize() {
            // Initialize parameters.
			_averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
			// The default count becomes 50 for WiMAXOFDMA and 10 for the two BtLe modes; other
			// modes keep the base factory's default. The value is reset to the default right
			// after, so it is also the starting value.
			switch (m_MeasMode) {
                case MeasMode.WiMAXOFDMA:	    // Case "WIMAW OFDMA"
                    _averageNumber.DefaultValue = 50;
                    break;
                case MeasMode.BtLePacket: // For MeasMode.Ble
				case MeasMode.BtLeFrequency2:
                    _averageNumber.DefaultValue = 10;
                    break;
                default:
                    break;
			}
            _averageNumber.Value = _averageNumber.DefaultValue;

			// Averaging starts off for BtClassicBurst and both BtLe modes; other modes keep the
			// inherited default.
			switch (m_MeasMode) {
                case MeasMode.BtClassicBurst:
                case MeasMode.BtLePacket:
                case MeasMode.BtLeFrequency2:
                    _averageState.DefaultValue = false;
                    break;
                default:
                    break;
			}
			_averageState.Value = _averageState.DefaultValue;

			// The average type is replaced with a new instance: the BtLe modes use
			// AverageTypePvTGsm with Log as default, while WiMAXOFDMA and all other modes use
			// AverageTypePvT with Rms.
			switch (m_MeasMode) {
				// Case WiMAX OFDMA
				case MeasMode.WiMAXOFDMA:
            _averageType = new EnumParameter<AverageTypePvT>(true);
            _averageType.Key = NameStringAvg.AverageType;
            _averageType.DefaultValue = AverageTypePvT.Rms; break;
				// Case Gsm
				case MeasMode.BtLePacket:
				case MeasMode.BtLeFrequency2:
					_averageType = new EnumParameter<AverageTypePvTGsm>(true);
					_averageType.Key = NameStringAvg.AverageType;
					_averageType.DefaultValue = AverageTypePvTGsm.Log;

					m_gsmAverageMode = new EnumParameter<GsmPvtAvgRefPowerCalcMode>(true);
					m_gsmAverageMode.Key = "GsmPvtAvgRefPowerCalcMode";
					m_gsmAverageMode.DefaultValue = GsmPvtAvgRefPowerCalcMode.ActiveSlotBase;
                    m_gsmAverageMode.Value = m_gsmAverageMode.DefaultValue;
					m_gsmAverageMode.SaveRecallType = SaveRecallType.None;

					m_gsmTraceAverageMode = new EnumParameter<GsmPvtTraceAverageMode>(true);
					m_gsmTraceAverageMode.Key = "GsmPvtTraceAverageMode";
					m_gsmTraceAverageMode.DefaultValue = GsmPvtTraceAverageMode.PickUpActives;
                    m_gsmTraceAverageMode.Value = m_gsmTraceAverageMode.DefaultValue;
					m_gsmTraceAverageMode.SaveRecallType = SaveRecallType.None;

					m_gsmLimitMaskMode = new EnumParameter<GsmPvtLimitMaskMode>(true);
					m_gsmLimitMaskMode.Key = "GsmPvtLimitMaskMode";
					m_gsmLimitMaskMode.DefaultValue = GsmPvtLimitMaskMode.LatestActives;
                    m_gsmLimitMaskMode.Value = m_gsmLimitMaskMode.DefaultValue;
					m_gsmLimitMaskMode.SaveRecallType = SaveRecallType.None;
					break;
				// Other
				default:
					_averageType = new EnumParameter<AverageTypePvT>(true);
					_averageType.Key = NameStringAvg.AverageType;
					_averageType.DefaultValue = AverageTypePvT.Rms; break;
			}
            // These run after the switch so they apply to whichever instance was created; unlike
            // the three extra BtLe parameters, the average type is stored with instrument state.
            _averageType.Value = _averageType.DefaultValue;
            _averageType.SaveRecallType = SaveRecallType.InstrState;
        }

        /// <summary>
        /// Setup Scpi
        /// </summary>
        private void SetupScpi(string measNode) {
            // For example, measNode "PVTime" gives "[:SENSe]:PVTime:AVERage:TYPE". This must run
            // after Initialize because it binds the _averageType instance that exists at call
            // time.
            string average = "[:SENSe]:" + measNode + ":AVERage";
            SetScpiCommand(_averageType, average + ":TYPE");
        }
        #endregion
    }


    [System.ComponentModel.DesignerCategory("")]
    public class NameStringAvg {
        public const string AverageType = "Average Type PvT";
        /// <summary>
        /// These strings match the literal keys given to the three extra BtLe parameters in
        /// Initialize.
        /// </summary>
        public const string GsmPvtAvgRefPowerCalcMode = "GsmPvtAvgRefPowerCalcMode";
        public const string GsmPvtTraceAverageMode = "GsmPvtTraceAverageMode";
        public const string GsmPvtLimitMaskMode = "GsmPvtLimitMaskMode";
    }
}
