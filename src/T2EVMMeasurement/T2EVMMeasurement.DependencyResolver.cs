/*
 * Wires the EVM measurement's internals in four steps. It registers its dependency-info objects
 * with the dependency resolver, and all of them are added before the resolver's Init call. It
 * builds the read/fetch adapter that maps a result index to raw IQ data, a packed array of scalar
 * results, or a result vector. It creates the MAC measurement and its IQ acquisition engine, the
 * auto attenuator and the setup assistant. It registers serializers for the scalar results, the
 * capture buffer, the channel table and the PLP settings.
 */
using System;
using System.Windows.Forms;
using BriroDor.Vsa;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.UI;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Dsp;
using BriroDor.Serialize;
using BriroDor.DigitalDemod;
using BriroDor.Measurements;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.MeasurementOperation;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.Ccl.Api.UI;

//BK--- This region IS automatically generated. Do not modify or remove the comments --
#region measureSetupFactory generated code  //
using Keysight.NativeMemory.Arrays; 






//ReadFetch____
#pragma warning disable 1   //disable "Unreachable code detected" warning
#endregion
//---EBK-- This region IS automatically generated. Do not modify or remove the comments --

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /**********************************************************************
    * class DVBT2EVM.ApplicationMeasurement
    * 
    **********************************************************************/
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        //User code region

        //BK--- This region IS automatically generated. Do not modify or remove the comments --
        #region props  //
        
        #endregion
        //---EBK-- This region IS automatically generated. Do not modify or remove the comments --
        //---------- Lib@ Do not modify comments above this except what you add to "myregion" or internal region.

        //---------------------------- Private Methods ---------------------------

        //BK--- This region IS automatically generated. Do not modify or remove the comments --
        #region initDependencyResolver  //original location 590 //
        /// <summary>
        /// Init the DependencyResolver with dependency info
        /// </summary>
        private void InitDependencyResolver ()
        {
            
            // The "SetupInfoBw" frequency parameter is fetched once and shared by the band,
            // center-frequency, info-bandwidth, attenuation and IF-gain dependency infos below, so
            // they all read the same parameter object.
            IFrequencyParameter sampleFreqParam = base.DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");//code-get() into local variable
            
            // The resolver's state lock is the same object as DataObject.SyncRoot, so resolver
            // work and other code that locks DataObject.SyncRoot serialize on one lock.
            base.DependencyResolver.StateLock = DataObject.SyncRoot;
                        
            // The Type array names CenterFreqIqMeasDepInfo, which is the next entry registered and
            // is built from m_CenterFreq and the same bandwidth parameter.
            base.DependencyResolver.Add (new IsBandZeroDepInfo (base.DataDictionary,
                             sampleFreqParam, new System.Type[] {typeof (CenterFreqIqMeasDepInfo)}));
            // Center frequency and info bandwidth take the same two inputs in opposite order: here
            // it is frequency first, then bandwidth.
            base.DependencyResolver.Add(new CenterFreqIqMeasDepInfo( m_CenterFreq, sampleFreqParam ) );
                        
            // This is a different type from the InfoBWDepInfo added near the end; that one is
            // built from the data dictionary alone.
            base.DependencyResolver.Add(new InfoBwDepInfo(sampleFreqParam, m_CenterFreq) );
            
            // The frequency-limit and preamp entries below are built only from the data
            // dictionary, with no explicit type list.
            base.DependencyResolver.Add (new CurrentCFMinMaxDepInfo (base.DataDictionary));
                         
            // InternalPreampOnOffDepInfo is named in the attenuation type lists, the low-band
            // bypass list and the general restart list further down.
            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary) );
            
            // InternalPreampBandDepInfo appears in the low-band bypass and general restart type
            // lists below.
            base.DependencyResolver.Add (new InternalPreampBandDepInfo (base.DataDictionary));
            
            //Atten
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, sampleFreqParam,
                new System.Type[] {typeof (CenterFreqIqMeasDepInfo), typeof (InfoBwDepInfo),  typeof (InternalPreampOnOffDepInfo)},
                new System.Type[] {typeof (CenterFreqIqMeasDepInfo), typeof (InfoBwDepInfo),  typeof (ElecAttenOnDepInfo), });
            // After the main attenuation entries, the pre-adjust auto-attenuation entries are
            // added with the same bandwidth parameter.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, sampleFreqParam);
            // The measurement itself is passed so the added entries can refer back to it.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);//restartonrfmode is not needed for DVB-T2, so traking true
            
            // Every type in this list is an entry already registered above: preamp on/off, preamp
            // band and IQ center frequency.
            Type[] depTypes = new Type[] {typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo)};
            // The low-band bypass entry is handed over with the measurement, a null argument and
            // two true flags, and is registered by the utility rather than by a direct Add call.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, 
                new LowBandSwitchBypassDepInfo(base.DataDictionary, depTypes));
                        
            //IF Gain
            base.DependencyResolver.Add (new IfGainAutoManDepInfo( m_IfGainAutoMan ));

            // IF gain state is built from both IF gain parameters, the "TotalAtten" and "Internal
            // Preamp" dictionary parameters, the center frequency and the shared bandwidth
            // parameter.
            base.DependencyResolver.Add(new IfGainStateDepInfo( m_IfGainOnOff, m_IfGainAutoMan
                                                                , base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten")
                                                                , base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp")
                                                                , m_CenterFreq, sampleFreqParam) ); 
            
            // The shared DVB helper and the DVB-T/H helper each add their own entries; note that
            // they take their arguments in different orders.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            // Amplitude-correction entries are taken from the measurement configuration, not from
            // the data dictionary.
            AmplitudeCorrectionUtilities.AddDepInfos(base.MeasConfig, this, DependencyResolver);
            
            // Each DVB-T2 setting entry from here to MER limit and the BER settings is built only
            // from the data dictionary.
            _dependencyResolver.Add(new VersionDepInfo(DataDictionary));
            _dependencyResolver.Add(new T2TransModeDepInfo(DataDictionary));
			_dependencyResolver.Add(new AutoTuneFlagDepInfo(DataDictionary));
			_dependencyResolver.Add(new ProfileDepInfo(DataDictionary));
            _dependencyResolver.Add(new GIDepInfo(DataDictionary));
            _dependencyResolver.Add(new FFTSizeDepInfo(DataDictionary));
            _dependencyResolver.Add(new CarrierModeDepInfo(DataDictionary));
			_dependencyResolver.Add(new PilotPatternDepInfo(DataDictionary));
			_dependencyResolver.Add(new L1PostModFormatDepInfo(DataDictionary));
			_dependencyResolver.Add(new DataSymbolsDepInfo(DataDictionary));
            _dependencyResolver.Add(new PAPRModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new L1PostScrambledDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLPModFormatDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLPRotationDepInfo(DataDictionary));
            _dependencyResolver.Add(new FECTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new TimeILLenDepInfo(DataDictionary));
            _dependencyResolver.Add(new FECBlockNumDepInfo(DataDictionary));
			_dependencyResolver.Add(new SubSlicesNumDepInfo(DataDictionary));
			_dependencyResolver.Add(new SubSlicesIntvlDepInfo(DataDictionary));
			_dependencyResolver.Add(new PLPNumDepInfo(DataDictionary));
			_dependencyResolver.Add(new MirrorSpecFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new EqualizationFlagDepInfo(DataDictionary));
			_dependencyResolver.Add(new SampleRateStateDepInfo(DataDictionary));
			_dependencyResolver.Add(new SampleRateDepInfo(DataDictionary));
			_dependencyResolver.Add(new OutofBandFilteringDepInfo(DataDictionary));
            _dependencyResolver.Add(new FrameTrackingDepInfo(DataDictionary));
			_dependencyResolver.Add(new FFTStartPosDepInfo(DataDictionary));
            _dependencyResolver.Add(new MISOModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhNoiseOptDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERvsTimeStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERMonitorTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERvsTimePointNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERLimitDepInfo(DataDictionary));
            _dependencyResolver.Add(new RawDataFileNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERvsTimeIntervalDepInfo(DataDictionary));
            _dependencyResolver.Add(new DecodingStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLPIDForBERDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLPCodeRateDepInfo(DataDictionary));
            _dependencyResolver.Add(new BERCountTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new BERBitCountDepInfo(DataDictionary));
			// Unlike the setting entries around it, the EVM restart entry receives the measurement
			// instance rather than the dictionary.
			_dependencyResolver.Add(new EVMRestartDepInfo(this));			
		
            
            // The view-type and view-number entries both receive m_ViewType and m_ViewTypeNum, in
            // swapped order, so each one can see the other value.
            base.DependencyResolver.Add(new ViewEnumDepInfo( m_ViewType, m_ViewTypeNum ) );             
            base.DependencyResolver.Add(new ViewNumDepInfo( m_ViewTypeNum, m_ViewType) );
            
            // The start/stop carrier, PLP ID, MER auto-start, MISO display and info-bandwidth
            // entries are again dictionary-only.
            _dependencyResolver.Add(new StartCarrDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopCarrDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLPIDDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERMonitorAutoStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new MISODispTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            //add  GeneralAbortAndReStartDepInfo at first so it can run either first or last
            base.DependencyResolver.Add (new global::Common.DR.GeneralAbortAndRestartDepInfo(this, new Type[]{ typeof(CenterFreqIqMeasDepInfo),
                                                                                                        typeof(TriggerRestartDepInfo),  
                                                                                                        typeof(InternalPreampOnOffDepInfo),
                                                                                                        typeof(InternalPreampBandDepInfo) }));
            // The ADC dither, input port, baseband IQ input, IF bandwidth and trigger source
            // entries are also built only from the data dictionary.
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
			_dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
			base.DependencyResolver.Add(new IfBwDepInfo(DataDictionary));
            _dependencyResolver.Add(new DVBT2TriggerSoureDepInfo(DataDictionary));
            
            // Baseband IQ range entries come in two steps: the range entries first, then the
            // abort-and-restart entries, which also receive the measurement.
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);
            
            // Init runs once, after every Add and factory call above, so it sees the complete set
            // of entries.
            base.DependencyResolver.Init();
        }
        #endregion
        //---EBK-- This region IS automatically generated. Do not modify or remove the comments --
       
        //BK--- This region IS automatically generated. Do not modify or remove the comments --
        #region measreadfetch  //
        void CreateMeasReadFetch()
        {

            // The second argument is the highest valid result index, one less than the number of
            // result vectors; for example, 5 vectors give 4. The callback below supplies the data
            // for each index.
            _measReadFetch = new MeasReadFetch(ScpiName, m_ResultsVectors.Size - 1, true, UpdateMeasReadFetchData);

        }
        /// <summary>
        /// Maps a read/fetch index to its data. Index 0 returns raw IQ data, index 1 returns the
        /// packed scalar array, other in-range indexes return their result vector or its invalid
        /// placeholder, and any index at or beyond m_ResultsVectors.Size returns a one-element NaN
        /// list.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index )
        {
            // The Size bound matches the highest index handed to MeasReadFetch above.
            if( index <(m_ResultsVectors.Size) )
            {
                if( index == 1 ) // convert scalar result tp vector
                {
                    // Index 1 never reads m_ResultsVectors[1]; the scalars are collected fresh
                    // from the dictionary on each call.
                    return UpdateScalarResults();
                }
                else if( index == 0 )
                {
                    // Index 0 also skips m_ResultsVectors and returns the "IqRawData" list
                    // parameter straight from the dictionary.
                    return DataDictionary.SafeGet<SAListParameter<float>>("IqRawData").Value;
                }
                else
                {
                    SAListValue<float> result = m_ResultsVectors[index].Value;
                    // A vector with no elements, or one whose first element is negative infinity,
                    // counts as invalid. For example, {-inf, 3.2} is swapped for m_InvalidResults
                    // at the same index, while {1.5, -inf} is returned as is, because only element
                    // 0 is checked.
                    if (result.Length ==0 || result[0] == float.NegativeInfinity) //return an empty array or invalid array
                    {
                        return m_InvalidResults[index].Value;
                    }
                    return result;
                }
            }
            else
            {
                // The NaN array is stored in the readFetchScalarArray field, so each out-of-range
                // request replaces that field's contents.
                readFetchScalarArray = new float[] {float.NaN};
                
                return new SAListValue<float>(readFetchScalarArray);
            }
        }

        /// <summary>
        /// Builds the scalar read/fetch result by reading one named parameter per value from the
        /// data dictionary and copying the current values into a fixed-order array.
        /// </summary>
        public SAListValue<double> UpdateScalarResults()
        {
            //loading items from the dictionary to reduce the noise in the return statement.
            IDoubleParameter mer1 = DataDictionary.SafeGet<IDoubleParameter>("MER");
            // These lookups use the exact dictionary keys; their load order here differs from the
            // order of the array built below.
            IDoubleParameter merPeak1 = DataDictionary.SafeGet<IDoubleParameter>("MERpk");
            // The peak-position values are integer parameters; they widen to double when placed in
            // the array.
            IIntParameter merPeakPos1 = DataDictionary.SafeGet<IIntParameter>("MERpkPos");
            IDoubleParameter evm1 = DataDictionary.SafeGet<IDoubleParameter>("EVM");
            IDoubleParameter evmPeak1 = DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
            IIntParameter evmPeakPos1 = DataDictionary.SafeGet<IIntParameter>("EVMpkPos");
            IDoubleParameter magErr1 = DataDictionary.SafeGet<IDoubleParameter>("MagErr");
            IDoubleParameter magErrPeak1= DataDictionary.SafeGet<IDoubleParameter>("MagErrPk");
            IIntParameter magErrPeakPos1 = DataDictionary.SafeGet<IIntParameter>("MagErrPkPos");
            IDoubleParameter phaseErr1 = DataDictionary.SafeGet<IDoubleParameter>("PErr");
            IDoubleParameter phaseErrPeak1 = DataDictionary.SafeGet<IDoubleParameter>("PErrPk");
            IIntParameter phaseErrPeakPos1 = DataDictionary.SafeGet<IIntParameter>("PErrPkPos");
            IDoubleParameter freqErr1 = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
            IDoubleParameter qErr1 = DataDictionary.SafeGet<IDoubleParameter>("QE");
            IDoubleParameter AmpImabalance1 = DataDictionary.SafeGet<IDoubleParameter>("AIdB");
            IDoubleParameter timingskew1 = DataDictionary.SafeGet<IDoubleParameter>("TimingSkew");
            IDoubleParameter clockErr1 = DataDictionary.SafeGet<IDoubleParameter>("ClockErr");
            IDoubleParameter DataMER1 = DataDictionary.SafeGet<IDoubleParameter>("DataMER");
            IDoubleParameter L1PreMER1 = DataDictionary.SafeGet<IDoubleParameter>("L1PreMER");
            IDoubleParameter L1PostMER1 = DataDictionary.SafeGet<IDoubleParameter>("L1PostMER");
            IDoubleParameter P2PilotMER1 = DataDictionary.SafeGet<IDoubleParameter>("P2PilotMER");
            IDoubleParameter CPMER1 = DataDictionary.SafeGet<IDoubleParameter>("CPMER");
            IDoubleParameter SPMER1 = DataDictionary.SafeGet<IDoubleParameter>("SPMER");
            IDoubleParameter FCPMER1 = DataDictionary.SafeGet<IDoubleParameter>("FCPMER");
            IDoubleParameter DataEVM1 = DataDictionary.SafeGet<IDoubleParameter>("DataEVM");
            IDoubleParameter L1PreEVM1 = DataDictionary.SafeGet<IDoubleParameter>("L1PreEVM");
            IDoubleParameter L1PostEVM1 = DataDictionary.SafeGet<IDoubleParameter>("L1PostEVM");
            IDoubleParameter P2PilotEVM1 = DataDictionary.SafeGet<IDoubleParameter>("P2PilotEVM");
            IDoubleParameter CPEVM1 = DataDictionary.SafeGet<IDoubleParameter>("CPEVM");
            IDoubleParameter SPEVM1 = DataDictionary.SafeGet<IDoubleParameter>("SPEVM");
            IDoubleParameter FCPEVM1 = DataDictionary.SafeGet<IDoubleParameter>("FCPEVM");
            IDoubleParameter channelPow1 = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            IDoubleParameter trdlyval1 = DataDictionary.SafeGet<IDoubleParameter>("TrigDelay");
			IDoubleParameter avgLDPC1 = DataDictionary.SafeGet<IDoubleParameter>("AvgLDPCIterNum");
			IDoubleParameter currLDPC1 = DataDictionary.SafeGet<IDoubleParameter>("CurrLDPCIterNum");
			IDoubleParameter maxLDPC1 = DataDictionary.SafeGet<IDoubleParameter>("MaxLDPCIterNum");
			IDoubleParameter minLDPC1 = DataDictionary.SafeGet<IDoubleParameter>("MinLDPCIterNum");
            IDoubleParameter errBitsBeforeLDPC = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeLDPC");
			IDoubleParameter infoBitsBeforeLDPC = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeLDPC");
			IDoubleParameter berBeforeLDPC = DataDictionary.SafeGet<IDoubleParameter>("BERBeforeLDPC");
			IDoubleParameter errBitsBeforeBCH = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeBCH");
			IDoubleParameter infoBitsBeforeBCH = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeBCH");
			IDoubleParameter berBeforeBCH = DataDictionary.SafeGet<IDoubleParameter>("BERBeforeBCH");
			IDoubleParameter errBitsAfterBCH = DataDictionary.SafeGet<IDoubleParameter>("ErrBitsAfterBCH");
			IDoubleParameter infoBitsAfterBCH = DataDictionary.SafeGet<IDoubleParameter>("InfoBitsAfterBCH");
			IDoubleParameter berAfterBCH = DataDictionary.SafeGet<IDoubleParameter>("BERAfterBCH");
			IDoubleParameter errPacket = DataDictionary.SafeGet<IDoubleParameter>("ErrPackets");
            IDoubleParameter infoPacket = DataDictionary.SafeGet<IDoubleParameter>("InfoPackets");
			IDoubleParameter errPacketRate = DataDictionary.SafeGet<IDoubleParameter>("PacketErrRate");

            // The position of each value is the result layout, not the lookup order above. EVM is
            // at 0 and MER at 3, magnitude error fills 6 to 8, phase error 9 to 11, the MER
            // breakdown 15 to 21 and the EVM breakdown 22 to 28. Channel power is at 29 and clock
            // error at 32, then the BER and packet values, with the LDPC iteration counts at 45 to
            // 48, making 49 values in total.
            double[] scalarArray = new double[] {evm1.Value, evmPeak1.Value, evmPeakPos1.Value, mer1.Value, merPeak1.Value, merPeakPos1.Value
                    , magErr1.Value, magErrPeak1.Value, magErrPeakPos1.Value
                    , phaseErr1.Value, phaseErrPeak1.Value, phaseErrPeakPos1.Value, freqErr1.Value, qErr1.Value, AmpImabalance1.Value
                    , DataMER1.Value, L1PreMER1.Value, L1PostMER1.Value, P2PilotMER1.Value, CPMER1.Value, SPMER1.Value, FCPMER1.Value
                    , DataEVM1.Value, L1PreEVM1.Value, L1PostEVM1.Value, P2PilotEVM1.Value, CPEVM1.Value, SPEVM1.Value, FCPEVM1.Value
                    , channelPow1.Value, timingskew1.Value, trdlyval1.Value, clockErr1.Value, berBeforeLDPC.Value
                    , errBitsBeforeLDPC.Value, infoBitsBeforeLDPC.Value, berBeforeBCH.Value, errBitsBeforeBCH.Value
                    , infoBitsBeforeBCH.Value, berAfterBCH.Value
                    , errBitsAfterBCH.Value, infoBitsAfterBCH.Value, errPacketRate.Value, errPacket.Value, infoPacket.Value, avgLDPC1.Value, currLDPC1.Value, maxLDPC1.Value
                    , minLDPC1.Value}; 
			// The result is a list of doubles, while the raw IQ and vector paths of the read/fetch
			// callback return lists of floats.
			return new SAListValue<double>(scalarArray); 
        }
        #endregion
        //---EBK-- This region IS automatically generated. Do not modify or remove the comments --

        // --------------------------  Setup -------------------------------------

         //BK--- This region IS automatically generated. Do not modify or remove the comments --
        #region constructRelationWithMac  //
        /// <summary>
        /// Construct the Measurement object and relationship with the DSP and MAC objects
        /// --calld in MeasurementBase.PostConfigure which is called by Shablar._CreateMeasurement()
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // A fresh MAC factory is created on each call and used for both the main measurement
            // and the sync acquisition engine.
            MacFactory metaFactory= MacMetaFactory.Create();//haven't got Mac metamanager to merge with TMMetaManager..2012.03
            // The physics request factories supply the host name, which is used by both IQ
            // acquisition objects created below.
            IPhysicsRequestFactories physRequestFact = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The direct cast throws InvalidCastException if the factory returns an object that is
            // not a DVBT2EVMMac.
            m_macMeas = (DVBT2EVMMac) metaFactory.CreateMeasurement("BriroDor.MAC.DVBT2EVMMac",  appName + "/BebopHandling" , "MeasScience");
            // The MAC's array-manager observer and its completion handler are attached before
            // Initialize is called.
            m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver );
            // When the MAC raises Completed, OnMacCompleted runs on this measurement.
            m_macMeas.Completed += new EventHandler(OnMacCompleted);
            // A null result passes through the interface cast, which is why the check below guards
            // the observer hookup.
            m_CommonIqAcq = (IMacSyncEngine)metaFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] {physRequestFact.HostName} );
            if (m_CommonIqAcq != null)
            {
                (m_CommonIqAcq).AddParentArrayManagerObserver(base.ArrayManagerObserver );
            }

            // This must run after m_CommonIqAcq is assigned, because CreateAutoAtten builds its
            // attenuator from that engine.
            m_AutoAtten = CreateAutoAtten();
            // A second IQ acquisition handler, separate from m_CommonIqAcq, is built from the same
            // host name and becomes the IMac passed to Initialize.
            IMac IqAcqMac = new IQAcqHandler( physRequestFact.HostName );;
			   
            ((IQAcqHandler)IqAcqMac).AddParentArrayManagerObserver(base.ArrayManagerObserver );

            // The Bebop server is assigned ahead of the Initialize call.
            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            // Initialize receives the local IQAcqHandler, not the sync engine created by the
            // factory.
            m_macMeas.Initialize(IqAcqMac);

            // The setup assistant is bound to this measurement and the MAC, and its single
            // operation here assigns the RF input power range.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);
            m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
                        
            // Amplitude correction is added to the setup assistant through the MAC's ampcor
            // handler, and then its apply state is set from the measurement configuration.
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler, MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
        }

        /// <summary>
        /// Returns an attenuator built on the common IQ acquisition engine, or null when that
        /// engine is missing; in that case auto attenuation is also switched off.
        /// </summary>
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator CreateAutoAtten()
        {
            AutoAttenuator result = null;

            // With an engine present, m_IsAutoAtten is left as it is.
            if (m_CommonIqAcq != null)
            {
               
                // The attenuator shares the measurement's data dictionary.
                result = new AutoAttenuator(m_CommonIqAcq, base.DataDictionary);
            }
            else
            {
                // Only this branch writes m_IsAutoAtten, forcing auto attenuation off when no
                // engine exists.
                m_IsAutoAtten = false;
            }
            
            // Callers receive null in the no-engine case, so m_AutoAtten can be null after setup.
            return result;            
        }

        #endregion
        //---EBK-- This region IS automatically generated. Do not modify or remove the comments --

        //BK--- This region IS automatically generated. Do not modify or remove the comments --
        #region more methods  //

		private void ConstructMeasResult()
        {
            // These parameter names, from center frequency and attenuation through trigger,
            // averaging and the DVB-T2 settings, are passed as a list to the scalar-result
            // serializer.
            string[] visaLiterals = new string[] {
				"Center Frequency", "TotalAtten", "Electrical Atten Bypass", "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State"
				, "Mechanical Atten", "Mechanical Atten Auto", "IFGain", "IFGainAuto", "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb"
                , "TriggerSource"
                , "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope", "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope", "External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State"
                , "Average Number", "Average State", "Average Mode"
                , "Radio Std", "Radio BW"
                , "Version", "GI", "FFTSize", "Carrier Mode", "Pilot Pattern", "L1Post Mod", "Data Symbols", "PAPR", "L1Post Scrambled", "PLP Mod", "PLP Rotation", "FEC Type", "Time IL Len", "FEC Block Num", "DVB-T2 Auto Tune Flag", "T2Profile", "MirrorSpecFlag", "BlindEqualizationFlag", "SampleRateState", "SampleRate", "OutofBandFilteringFlag", "FFTStartPos", "MISOMode", "FrameTracking", "DecodingState", "PLPIDForBER", "PLP Cod", "BERCountType", "BERBitCount"
			};
            // The serializer gets the measurement's sync root, the concrete DataDictionary (the
            // cast throws if the dictionary is a different type), the application's SCPI name and
            // the "EVMT2" name.
            m_xsb = new T2EvmMeasResultSerializer(SyncRoot, visaLiterals, 
                 (DataDictionary)DataDictionary, this, base.ParentApplication.ApplicationInfo.ScpiName,"EVMT2");
            
            // The serializer is registered under the Scalar container type.
            base.DataSerializers.Add (DataContainerType.Scalar, m_xsb);
			
		}
		
		/// <summary>
		/// Adds a capture-buffer serializer only when the parent application implements
		/// IIQCaptureApplication.
		/// </summary>
		private void CreateSerializerForCaptureBuffer()
        {
            // The "as" cast yields null for other application types, so no serializer is
            // registered in that case.
            IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
            if (app!=null)
            {
                // The serializer is built from the application's SCPI name, the capture
                // application and the "DataFloat" name.
                CaptureBufferSerializerBase serCapBuf = new CaptureBufferSerializerBase(base.ParentApplication.ApplicationInfo.ScpiName, app, "DataFloat");
                base.DataSerializers.Add(DataContainerType.CaptureBuffer,serCapBuf);
            }
        }
		
		/// <summary>
		/// Registers the channel-plan serializer under the ChannelTable container type and keeps it
		/// in m_ChanPlanSerializer.
		/// </summary>
		private void CreateChanTableSerializer()
        {
            // Like the scalar serializer, this needs the concrete DataDictionary type and the
            // application's SCPI name.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer( (DataDictionary) DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
		    base.DataSerializers.Add(DataContainerType.ChannelTable, m_ChanPlanSerializer); 
        }

        /// <summary>
        /// Registers a PLP-configuration serializer, built from the listed setting names, under the
        /// PLPConfigTable container type.
        /// </summary>
        private void CreateSerializerForPLPSettings()
        {
            // The names before "PLP Num" are frame-wide settings, and the "Vector-" names that
            // follow are per-PLP values.
            string[] visaLiterals = new string[] 
            {"Version", "Transmission Mode", "Carrier Mode", "Data Symbols", "FFT Size", "Guard Interval", "L1Post Modulation", "PAPR", "Pilot Pattern", "SubSlices Num", "SubSlice Interval", ///PLP dependent
             "PLP Num", "Vector-PLP ID", "Vector-PLP Type", "Vector-PLP Start", "Vector-PLP Modulation", "Vector-PLP Rotation", "Vector-PLP Code Rate", "Vector-FEC Type", "Vector-FEC Block Num"
                , "Vector-Time IL Length"};//size vector
            // Unlike the scalar serializer, this one receives the measurement as its first
            // argument and no sync root.
            m_PLPConfigSerializer = new T2PLPConfigSerializer(this, visaLiterals, 
                 (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName,"EVMT2");
           
            // The same "EVMT2" name is used here as for the scalar serializer, but the two are
            // registered under different container types.
            base.DataSerializers.Add(DataContainerType.PLPConfigTable, m_PLPConfigSerializer );
        }
        
        #endregion
        //---EBK-- This region IS automatically generated. Do not modify or remove the comments --
    }
}
#pragma warning restore 1
