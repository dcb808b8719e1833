/*
 * Registers the measurement's dependency infos with one resolver and then initializes it.
 * StateLock is set to DataObject.SyncRoot before anything is added, and Init is the last call,
 * after every info is in place. The infos read fields such as m_CenterFreq, m_IfGainAutoMan and
 * m_ViewType, so CreateDataObjects must run first. Several infos take arrays of other
 * dependency-info types they are tied to, and the setup information bandwidth parameter is shared
 * by the center frequency, bandwidth, attenuation and IF gain infos.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using Common.DR;


namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private void InitDependencyResolver()
        {
            // This one parameter instance is passed to the band, center frequency, info bandwidth,
            // attenuation and IF gain infos.
            IFrequencyParameter setupInfoBw = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");

            DependencyResolver.StateLock = DataObject.SyncRoot;
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, setupInfoBw,
                new Type[] { typeof(CenterFreqIqMeasDepInfo) }));
            // The center frequency and info bandwidth infos take the same two parameters in
            // opposite order.
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, setupInfoBw));
            DependencyResolver.Add(new InfoBwDepInfo(setupInfoBw, m_CenterFreq));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // The two type lists differ only in their last entry: InternalPreampOnOffDepInfo in
            // the first, ElecAttenOnDepInfo in the second.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, setupInfoBw,
              new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo),
              typeof(InternalPreampOnOffDepInfo)},
              new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, setupInfoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);

            // The preamp on/off, preamp band and center frequency info types passed to the
            // low-band switch bypass info.
            Type[] MWPathDepSymbolParams = new Type[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof (CenterFreqIqMeasDepInfo),
            };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(DataDictionary, MWPathDepSymbolParams));

            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAutoMan));
            // IF gain state is given the auto/manual flag, total attenuation, internal preamp
            // state, center frequency and info bandwidth.
            DependencyResolver.Add(new IfGainStateDepInfo(m_IfGainOnOff, m_IfGainAutoMan,
                            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                            DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                            m_CenterFreq, setupInfoBw));

            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            ISDBTUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);

            _dependencyResolver.Add(new EVMTMCCDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new MirrorSpecFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new OutofBandFilteringDepInfo(DataDictionary));
            _dependencyResolver.Add(new EqualizationFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new ClockRateDepInfo(DataDictionary));
            _dependencyResolver.Add(new ClockRateStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new FFTStartPosDepInfo(DataDictionary));
            _dependencyResolver.Add(new NumDemodSymbolsDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhNoiseOptDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRestartDepInfo(this));
            _dependencyResolver.Add(new SegIndexMaxDepInfo(DataDictionary));
            _dependencyResolver.Add(new ClockRateDefaultDepInfo(DataDictionary));

            // Each of the two view infos takes both view parameters, in opposite order.
            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewType,m_ViewTypeNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewTypeNum, m_ViewType));
            // The general abort-and-restart info is tied to the center frequency, trigger restart
            // and both internal preamp info types.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new Type[]
            {
                typeof(CenterFreqIqMeasDepInfo),
                typeof(TriggerRestartDepInfo),
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo)
            }));
            DependencyResolver.Add(new StartNumDepInfo(DataDictionary));
            DependencyResolver.Add(new StopNumDepInfo(DataDictionary));
            DependencyResolver.Add(new StartMaxMinDepInfo(DataDictionary));
            DependencyResolver.Add(new StopMaxMinDepInfo(DataDictionary));
            _dependencyResolver.Add(new DecodingStateAutoStartDepInfo(DataDictionary));
            DependencyResolver.Add(new LayerIndexDepInfo(DataDictionary));
            DependencyResolver.Add(new DispTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new SuperSegIndexDepInfo(DataDictionary));
            DependencyResolver.Add(new TmmConfigSuperSegIndexDepInfo(DataDictionary));
            DependencyResolver.Add(new IsdbtInfoBWDepInfo(DataDictionary));
            DependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            DependencyResolver.Add(new IfBwDepInfo(DataDictionary));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, DependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this);
            _dependencyResolver.Add(new PeakThresholdLineStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));

            // Init comes only after every Add above.
            DependencyResolver.Init();
        }
        /// <summary>
        /// Both external gain parameters are looked up by key, so they must already be in
        /// DataDictionary when this runs.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            
            m_extGainValueSelection = this.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }
    }
}
