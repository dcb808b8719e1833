/*
 * Recomputes the upper bounds, defaults and unit suffixes of the WLAN MIMO search length, FFT/SEM
 * acquisition time, measurement offset, measurement interval and result-length parameters each
 * time Adjust runs. The constructor looks up the parameters once from the data dictionary, records
 * whether a 40 MHz or wideband IF path exists and builds one IQPairs physics request that is
 * reused later. Adjust first derives a sample rate, then divides a fixed sample-memory budget by
 * the MIMO type and the averaging count to bound the capture times in seconds. Last, it turns the
 * new search-length maximum into symbol limits, or applies fixed chip limits for the remaining
 * standards.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;
using Agilent.Physics;
using BriroDor.Measurements.WlanEvm;
using Agilent.SAPhysics.IQPairs;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class WlanMimoMeasTimeMaxMinDepInfo : DependencyInfo
    {
        /// <summary>
        /// Dependency infos whose parameters feed this calculation, handed to the base class as the
        /// superiors of this dependency.
        /// </summary>
        private static Type[] m_superiors = new Type[] {typeof(WlanModeSetupRadioStdDepInfo), typeof(InfoBWDepInfo), typeof(GuardIntervalDepInfo), typeof(SubCarrSpacingDepInfo),typeof(HESubCarrSpacingDepInfo),typeof(WlanMimoTypeDepInfo)
            ,typeof(WlanMimoEvmAverageStateDepInfo), typeof(WlanMimoEvmAverageNumberDepInfo),typeof(WlanMimoEvmMBurstDetectDepInfo), typeof(WlanMimoFFTSemMBurstDetectDepInfo)};

        private TimeParameter m_searchLength;
        private IntParameter m_resultLength;
        private IntParameter m_resultLengthMax;
        private IntParameter m_measInterval;
        private IntParameter m_measOffset;
        private EnumParameter m_radioStd;
        private FrequencyParameter m_infoBw;
        private DoubleParameter m_guardIntervalDouble;
        private FrequencyParameter m_subCarrierSpacing;
        private FrequencyParameter m_HEsubCarrierSpacing;
        private EnumParameter _mimoType;
        private BooleanParameter m_avgState;
        private IntParameter m_avgNumber;
        private BooleanParameter m_evmMimoMBurstDetect;
        private BooleanParameter m_fftSemMimoMBurstDetect;
        private TimeParameter m_fftSemAcqTime;
        private IQPairsRequest m_req;
        /// <summary>
        /// Set once in the constructor, so every later Adjust takes the same sample-rate branch.
        /// </summary>
        private bool M40orWBPathAvailable;

        public WlanMimoMeasTimeMaxMinDepInfo(IDataDictionary data)
            : base(m_superiors)
        {
            m_searchLength = data.SafeGet<TimeParameter>(WlanEvm.NameStrings.SearchLength);
            m_measInterval = data.SafeGet<IntParameter>(WlanEvm.NameStrings.MeasInterval);
            m_resultLength = data.SafeGet<IntParameter>(WlanEvm.NameStrings.ResultLengthIn);
            m_resultLengthMax = data.SafeGet<IntParameter>(WlanEvm.NameStrings.MaxResultLength);
            m_measOffset = data.SafeGet<IntParameter>(WlanEvm.NameStrings.MeasOffset);
            m_radioStd = data.SafeGet<EnumParameter>("WLANRadioStd");
            m_infoBw = data.SafeGet<FrequencyParameter>(WlanEvm.NameStrings.ResolutionBandwidth);
            m_guardIntervalDouble = data.SafeGet<DoubleParameter>(WlanEvm.NameStrings.GuardIntervalDouble);
            m_subCarrierSpacing = data.SafeGet<FrequencyParameter>(WlanEvm.NameStrings.SubCarrierSpacing);
            m_HEsubCarrierSpacing = data.SafeGet<FrequencyParameter>(WlanEvm.NameStrings.SubCarrierSpacing);
            _mimoType = data.SafeGet<EnumParameter>(NameStrings.MimoType);
            m_avgState = data.SafeGet<BooleanParameter>("Average State");
            m_avgNumber = data.SafeGet<IntParameter>("Average Number");
            m_evmMimoMBurstDetect = data.SafeGet<BooleanParameter>(NameStrings.MimoEvmMBurstDetect);
            m_fftSemMimoMBurstDetect = data.SafeGet<BooleanParameter>(NameStrings.MimoFFTSemMBurstDetect);
            m_fftSemAcqTime = data.SafeGet<TimeParameter>(WlanEvm.NameStrings.FftSemAcqTime);

            M40orWBPathAvailable = IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(data);

            IPhysicsRequestFactories pf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory prf = (PhysicsRequestFactory)pf.SAPhysicsRequestFactory;
            // Built once and only reconfigured and previewed in AjustMaxMinValue, so the same
            // request object is reused on every adjustment.
            m_req = (IQPairsRequest)prf.ConstructRequest("IQPairs");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The limits are recomputed from the current parameter values on every Adjust, after
            // the base adjustment has run.
            AjustMaxMinValue();
        }
        private void AjustMaxMinValue()
        {
            double sampleRate;
            if (M40orWBPathAvailable)
            {
                // With a 40 MHz or wideband path the sample rate is 1.25 times the information
                // bandwidth, e.g. 80 MHz gives 100 MHz.
                sampleRate = m_infoBw.Value * 1.25;
            }
            else
            {
                // Otherwise the request gets the bandwidth, a Gaussian filter and a manual
                // decimation of 1, and the previewed sample interval is inverted, e.g. 10 ns gives
                // 100 MHz.
                m_req.IFBW = m_infoBw.Value;
                m_req.FilterShape = RBWType.Gaussian;
                m_req.VideoDecimation = 1;
                m_req.VideoDecimationMode = AutoManual.Manual;
                CompleteEventArgs args = m_req.PreviewSettings();
                sampleRate = 1 / args.SampleInterval;
            }
            // The sample budget is 8000008 divided by the integer value of the MIMO type enum, and
            // it is halved again for the two-80 standards.
            int maxMemorySIze = 8000008/(int)_mimoType.Value;
            if (Utilities.IsTwo80(m_radioStd))
            {
                maxMemorySIze = maxMemorySIze / 2;
            }
            // With averaging and multi-burst detection on, the budget is split into average number
            // plus one records. Each maximum is floored to whole microseconds: a budget of
            // 1,000,000 samples at 100 MHz gives 999,999 / 1e8 s = 9999.99 µs, which is stored as
            // 0.009999 s.
            if (m_avgState.Value && m_evmMimoMBurstDetect.Value)
            {
                m_searchLength.MaxValue = (Math.Floor((maxMemorySIze / (m_avgNumber.Value + 1) - 1) / sampleRate * 1e6)) / 1e6;
            }
            else
            {
                m_searchLength.MaxValue = (Math.Floor((maxMemorySIze - 1) / sampleRate * 1e6)) / 1e6;
            }

            // The FFT/SEM acquisition time splits the budget by the average number itself, not by
            // one more.
            if (m_avgState.Value && m_fftSemMimoMBurstDetect.Value)
            {
                m_fftSemAcqTime.MaxValue = (Math.Floor((maxMemorySIze / m_avgNumber.Value - 1) / sampleRate * 1e6)) / 1e6;
            }
            else
            {
                m_fftSemAcqTime.MaxValue = (Math.Floor((maxMemorySIze - 1) / sampleRate * 1e6)) / 1e6;
            }

            double deltaSampleTime = 0;
            // One symbol duration including the guard interval. 802.11ax uses the HE subcarrier
            // spacing. For example, a guard of 0.25 at 312.5 kHz gives 1.25 / 312500 = 4 µs.
            if (Utilities.Is11ax(m_radioStd))
            {
                deltaSampleTime = (1 + m_guardIntervalDouble.Value) / m_HEsubCarrierSpacing.Value;
            }
            else
            {
                deltaSampleTime = (1 + m_guardIntervalDouble.Value) / m_subCarrierSpacing.Value;
            }

            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                // Symbol counts come from the search-length maximum set above, so that bound must
                // be computed first. For example, 0.009999 s / 4 µs = 2499.75, then / 1.17 =
                // 2136.5, then minus 9 floors to 2127, which is capped at 1367 below. The next
                // line keeps the count at no less than 2.
                int maxSymbolNumbers = (int)Math.Floor(m_searchLength.MaxValue / deltaSampleTime / 1.17 - 9);
                maxSymbolNumbers = (maxSymbolNumbers) > 2 ? (maxSymbolNumbers) : 2;
                m_measOffset.FormattedValueSuffix = "symbols";
                m_measOffset.DefaultValue = 0;
                // The offset maximum is one less than the interval maximum, e.g. 1366 against
                // 1367.
                m_measOffset.MaxValue = Math.Min(1367, maxSymbolNumbers) - 1;

                m_measInterval.FormattedValueSuffix = "symbols";
                m_measInterval.MaxValue = Math.Min(1367, maxSymbolNumbers);
                m_measInterval.DefaultValue = 60;

                m_resultLength.FormattedValueSuffix = "symbols";
                m_resultLength.MaxValue = Math.Min(1367, maxSymbolNumbers);
                m_resultLength.MinValue = 2;
                m_resultLength.DefaultValue = 60;

                m_resultLengthMax.FormattedValueSuffix = "symbols";
                m_resultLengthMax.MaxValue = Math.Min(1367, maxSymbolNumbers);
                m_resultLengthMax.MinValue = 2;
                m_resultLengthMax.DefaultValue = 60;

            }
            else if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd)
                || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
            {
                // The same derivation for 11n/ac/ah/af/ax, but subtracting 13 and capping at
                // 21848.
                int maxSymbolNumbers = (int)Math.Floor(m_searchLength.MaxValue / deltaSampleTime / 1.17 - 13);
                maxSymbolNumbers = (maxSymbolNumbers) > 2 ? (maxSymbolNumbers) : 2;
                m_measOffset.FormattedValueSuffix = "symbols";
                m_measOffset.DefaultValue = 0;
                m_measOffset.MaxValue = Math.Min(21848, maxSymbolNumbers) - 1;

                m_measInterval.FormattedValueSuffix = "symbols";
                m_measInterval.MaxValue = Math.Min(21848, maxSymbolNumbers);
                m_measInterval.DefaultValue = 60;

                m_resultLength.FormattedValueSuffix = "symbols";
                m_resultLength.MaxValue = Math.Min(21848, maxSymbolNumbers);
                m_resultLength.MinValue = 2;
                m_resultLength.DefaultValue = 60;

                m_resultLengthMax.FormattedValueSuffix = "symbols";
                m_resultLengthMax.MaxValue = Math.Min(21848, maxSymbolNumbers);
                m_resultLengthMax.MinValue = 2;
                m_resultLengthMax.DefaultValue = 60;
            }
            else
            {
                // All other standards get fixed chip-based limits and defaults that do not depend
                // on the sample rate or the memory budget.
                m_measOffset.FormattedValueSuffix = "chips";
                m_measOffset.DefaultValue = 22;
                m_measOffset.MaxValue = 96360;

                m_measInterval.FormattedValueSuffix = "chips";
                m_measInterval.MaxValue = 96360;
                m_measInterval.DefaultValue = 2794;


                m_resultLength.FormattedValueSuffix = "chips";
                m_resultLength.MaxValue = 96360;
                m_resultLength.MinValue = 150;
                m_resultLength.DefaultValue = 2816;

                m_resultLengthMax.FormattedValueSuffix = "chips";
                m_resultLengthMax.MaxValue = 96360;
                m_resultLengthMax.MinValue = 150;
                m_resultLengthMax.DefaultValue = 2816;
            }
        }

    }
}
