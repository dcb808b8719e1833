using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.WlanEvm;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.WlanEvmMimo
{
    /// <summary>
    /// MIMO variant of the WLAN EVM setup. It passes null for two of the base constructor's
    /// optional collaborators, so the base must tolerate their absence.
    /// </summary>
    public class WLANEVMMimoSetupMac : WlanEvm.SetupMac
    {
        #region Constructor
        /// <summary>
        /// WLAN EVM MIMO setup mac constructor
        /// </summary>
		public WLANEVMMimoSetupMac(WlanEvmMimoMac macMeas, 
			IMacSyncEngine commonAcqHandler, 
			AutoAttenuator autoAttenMop, AutoFeGain autoFeGain,
			IDataDictionary data, Hashtable platformDB, 
			WlanFftSemMac fftSemMacMeas, AutoLeveling autoLeveling, 
			AutoPowerRanging autoPowerRangingMop, 
			WlanEvm.RadioStdAutoDetectionPowerRanging radioStdAutoDetectionPowerRangingMop)
			: base(macMeas, commonAcqHandler, autoAttenMop, autoFeGain, data, platformDB, 
			fftSemMacMeas, autoLeveling, autoPowerRangingMop, null, null, radioStdAutoDetectionPowerRangingMop)
        {
        }
        #endregion Constructor

        /// <summary>
        /// Sets up the IF gain, IF path, IF bandwidth and channel filter of the measurement.
        /// </summary>
        protected override void SetupIFBwParameters()
        {
            // IF gain is only set here when synchronized PXIe is not supported. Otherwise the
            // previous IFGain value is left as it is.
            if (!IoUtils.SyncPXIeSupported)
            {
                // The IFGain flag is a switch, not a level. When it is on, the platform's maximum
                // gain is used, and when it is off, the gain is 0 dB.
                if (DDUtil.ExtractBoolVal(m_data, "IFGain"))
                {
                    // get the maximum if gain in dB from the platform database
                    double maxIfGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                    // Setting the IF gain to its maximum
                    m_macMeas.IFGain = maxIfGain;
                }
                else
                {
                    // Zero dB is the only alternative to maximum gain, so no intermediate gain is
                    // ever applied from this path.
                    m_macMeas.IFGain = 0;
                }

            }
            // IF Auto - forced to manual
            m_macMeas.IFTypeAuto = MAC.MiscEnums.IFAutomationType.Manual;
            // IF Path
            m_macMeas.IFType = Agilent.Physics.IFTypes.IFPathWide;
            // IFBW
            m_macMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, WlanEvm.NameStrings.ResolutionBandwidth);

            // Arbitrary Sample Rate
            m_macMeas.ArbitrarySampleRate = true;

            // A flat channel filter goes with the arbitrary sample rate and the manual wide IF
            // path set above. All of these are set on every call regardless of the IF gain branch.
            m_macMeas.ChannelFilterShape = MAC.PhysicsEnums.ChannelFilterShapeEnum.Flat;
        }

        /// <summary>
        /// The virtual function called inside SetupMac.
        /// It sets up MIMOType and MultiBurstDetection.
        /// </summary>
        protected override void SetupExtraBebopParameters()
        {
            // Base parameters are applied first, so the MIMO-specific values below override
            // anything the base wrote to the same fields.
            base.SetupExtraBebopParameters();

            // Mimo type
            var mimoType = m_data.SafeGet<IEnumParameter>("MimoType");
            ((WlanEvmMimoMac)m_macMeas).MimoType = (WlanMimoType)mimoType.Value;

            // Matrix type
            var matrixType = m_data.SafeGet<IEnumParameter>(WlanEvm.NameStrings.MimoMatrixType);
            ((WlanEvmMimoMac)m_macMeas).Ofdm11AcMatrixType = (int)matrixType.Value;


            // MIMO type for SEM FFT
            ((WlanFftSemMIMOMac)m_fftSemMac).SemMIMOType = (WlanMimoType)mimoType.Value;

            // Active Antenna Threshhold
            var actAntThrshHold = m_data.SafeGet<DoubleParameter>("MimoActAntThreshHold");
            ((WlanEvmMimoMac)m_macMeas).ActAntThreshHold = actAntThrshHold.Value;

            // Multi Burst Detection
            var multiBurstDetection = m_data.SafeGet<BooleanParameter>(NameStrings.MimoEvmMBurstDetect);
            ((WlanEvmMimoMac)m_macMeas).MimoEvmMultiBurstDetect = multiBurstDetection.Value;

            //Short Multi-Burst Offset Filter
            var mulitiBurstFilter = m_data.SafeGet<BooleanParameter>(NameStrings.MimoEvmMBurstFilterShort);
            ((WlanEvmMimoMac)m_macMeas).MimoEvmMultiBurstFilterShort = mulitiBurstFilter.Value;
            // Both branches use MinHold accumulation for the SEM FFT. Only the EVM accumulation
            // count depends on multi-burst detection.
            if (multiBurstDetection.Value)
            {
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationMode = MAC.AccumulationMode.MinHold;
                // With multi-burst detection, the EVM accumulates one more burst than the average
                // count. For example, an Average Number of 10 gives an AccumulationCount of 11.
                // Without detection, the count stays at 1.
                var avg = m_data.SafeGet<IntParameter>("Average Number");
                ((WlanEvmMimoMac)m_macMeas).AccumulationCount = avg.Value + 1;
            }
            else
            {
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationMode = MAC.AccumulationMode.MinHold;
                ((WlanEvmMimoMac)m_macMeas).AccumulationCount = 1;
            }
        }

        /// <summary>
        /// Sets the SEM FFT multi-burst fields before the base calculation runs. It reads its own
        /// detection flag, which is separate from the EVM flag used in SetupExtraBebopParameters.
        /// </summary>
        protected override void CalcFFTSemParms()
        {
            // This flag is read from the FFT SEM parameter name, not from the EVM multi-burst
            // detection parameter.
            var multiBurstDetection = m_data.SafeGet<BooleanParameter>(NameStrings.MimoFFTSemMBurstDetect);
            ((WlanFftSemMIMOMac)m_fftSemMac).FFTSemMBurstDetect = multiBurstDetection.Value;

            //Check if multiburst detection is enabled from the UI
            if (multiBurstDetection.Value)
            {
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationMode = MAC.AccumulationMode.MinHold;
                // Unlike the EVM count, the SEM FFT count equals the average count with no extra
                // burst. For example, an Average Number of 10 gives 10.
                var avg = m_data.SafeGet<IntParameter>("Average Number");
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationCount = avg.Value;
            }
            else
            {
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationMode = MAC.AccumulationMode.MinHold;
                ((WlanFftSemMIMOMac)m_fftSemMac).AccumulationCount = 1;
            }
            // The base calculation runs last, after the multi-burst detection flag, the
            // accumulation mode and the count have been written.
            base.CalcFFTSemParms();
        }
    }
}
