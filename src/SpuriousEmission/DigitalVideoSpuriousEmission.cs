/*
 * Builds a DVBTH variant of the spurious emission measurement on top of
 * SpuriousEmissionMeasurement and defines the serializer that publishes its results. At
 * construction the measurement registers a channel-plan serializer. It then adds DVB state
 * factories after the base data objects, fetches the channel mean power parameter from the data
 * dictionary, and passes that parameter into one of its dependency infos. ConstructMeasResults
 * lists the dictionary keys to report and hands them to DVBTHSpuriousEmissionMeasResultSerializer.
 * That serializer maps keys to display names and pulls result data for indices 1 to 42 from the
 * measurement.
 */
using System;
using System.Linq;
using Xsa.Measurement.Core;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Holds the data dictionary key for the channel mean power parameter. The same key is used for
    /// the lookup in CreateDataObject, in the result key list and in the serializer's name table.
    /// </summary>
    public class DVBTHSpuriousEmissionNameStrings
    {
        public DVBTHSpuriousEmissionNameStrings() {}
        public static readonly string CHMeanPowerForDVBTH = "CHMeanPowerForDVBTH";
    }

    public class DigitalVideoSpuriousEmission : SpuriousEmissionMeasurement
    {

        /// <summary>
        /// Channel mean power parameter taken from the data dictionary in CreateDataObject and
        /// passed to DVBTHRefChannelPowerDepInfo; it is null until CreateDataObject has run.
        /// </summary>
        private IAmplitudeParameter m_dvbthCHMeanPower;

        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        public DigitalVideoSpuriousEmission(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            :base(parent, measConfig, measMode)
        {
            // The (DataDictionary) cast throws InvalidCastException if DataDictionary is not that
            // concrete type. This serializer is registered under Cascade, separate from the
            // MeasResult serializer added in ConstructMeasResults.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((DataDictionary)DataDictionary,
                ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.Cascade, m_ChanPlanSerializer);
        }

        protected override void CreateMembers()
        {
            base.CreateMembers();
        }

        protected override void CreateDataObject(StateFactoryManager factoryManager)
        {
            base.CreateDataObject(factoryManager);

            m_dvbthCHMeanPower = new AmplitudeParameter();

            // Register state factories
            StateFactoryManager dvbCommonStateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            // Both factories go to a new StateFactoryManager built on the same DataDictionary and
            // ScpiExtender, not to the factoryManager passed in.
            dvbCommonStateFactoryManager.Add(new SpuriousEmissionDVBTHParameters(DataDictionary), true);
            dvbCommonStateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);

            // The lookup comes after the factory registration. If the key is missing or holds
            // another type, `as` yields null. Either way, the assignment replaces the
            // AmplitudeParameter created above.
            m_dvbthCHMeanPower = DataDictionary[DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH] as IAmplitudeParameter;
        }

        protected override void AddDependencyInfos()
        {
            // Base dependencies are added first, then the DVB-specific ones.
            base.AddDependencyInfos();
            _dependencyResolver.Add(new DigitalVideoSpuriousCurrentCFMinMaxDepInfo(DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            // Receives the field's current value, so CreateDataObject must have set
            // m_dvbthCHMeanPower before this runs; otherwise null is passed in.
            _dependencyResolver.Add(new DVBTHRefChannelPowerDepInfo(m_dvbthCHMeanPower, DataDictionary));
        }

    #region Measurement Results

        /// <summary>
        /// Sets measurement results
        /// </summary>
        protected override void ConstructMeasResults()
        {
            // Dictionary keys of the settings and values reported with the results: display scale,
            // attenuation, preamp, averaging, every per-range array, trigger settings, sweep time
            // rules and the channel mean power.
            string[] keys = new string[]{"YRefValue", "Mechanical Atten", "Electrical Atten State", "Electrical Atten", "MechanicalAttenStepEnum",
                "YScalePerDiv", "Internal Preamp",  "Internal Preamp Band",   
                SpuriousEmissionNameStrings.AutoScaling,"Average State",  "Average Number",    "Average Mode",
                SpuriousEmissionNameStrings.RangeStateArray,SpuriousEmissionNameStrings.RangeStartFrequencyArray,
                SpuriousEmissionNameStrings.RangeStopFrequencyArray,SpuriousEmissionNameStrings.RangeResBwArray,
                SpuriousEmissionNameStrings.RangeResBwModeArray,SpuriousEmissionNameStrings.RnageVideoBwArray,
                SpuriousEmissionNameStrings.RangeVideoBwModeArray,SpuriousEmissionNameStrings.RangeFilterTypeArray,
                SpuriousEmissionNameStrings.RangeStartLimitArray,SpuriousEmissionNameStrings.RangeStopLimitArray,
                SpuriousEmissionNameStrings.RangeLimitModeArray,
                SpuriousEmissionNameStrings.RangePeakExcursionArray,SpuriousEmissionNameStrings.RangePeakThresholdArray,
                SpuriousEmissionNameStrings.RangeDetector1Array,SpuriousEmissionNameStrings.RangeDetector2Array, 
		SpuriousEmissionNameStrings.RangeSweepTimeArray, 
                SpuriousEmissionNameStrings.RangeSweepTimeModeArray,SpuriousEmissionNameStrings.RangePointsArray,
                SpuriousEmissionNameStrings.RangePointsModeArray, 
                SpuriousEmissionNameStrings.RangeIfGainStateArray,SpuriousEmissionNameStrings.RangeIfGainAutoArray,
                SpuriousEmissionNameStrings.MeasType,SpuriousEmissionNameStrings.ReportModeSelection,
                // add trig related parameters
                "TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State", "External Array Trigger Level",
                "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
                "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
                "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "Periodic Timer Period", "Periodic Timer Offset",
                "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State",
                "Trigger Holdoff", "Trigger Holdoff State",
                SpuriousEmissionNameStrings.AutoSweepTimeRules,
                DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH,
            };
         
            // The serializer gets the measurement itself so AddResults can fetch result data from
            // it; "SPUR" is passed as the measurement name and DisplaySyncRoot as the sync object.
            DVBTHSpuriousEmissionMeasResultSerializer resultSerializer =
                new DVBTHSpuriousEmissionMeasResultSerializer(DisplaySyncRoot, keys, (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "SPUR", this);
            DataSerializers.Add(DataContainerType.MeasResult, resultSerializer);
        }

	#endregion
    }

    public class DVBTHSpuriousEmissionMeasResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Source of result data for AddResults, set once in the constructor.
        /// </summary>
        private SpuriousEmissionMeasurement m_spuriousEmissionMeasurement;
        public DVBTHSpuriousEmissionMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName, SpuriousEmissionMeasurement theMeas) 
            : base(measSyncObject, keys, dic, appName, measName) 
        {
            m_spuriousEmissionMeasurement = theMeas;

            // Maps dictionary keys to output names. Keys in the result list without an entry here,
            // such as the attenuation, preamp, averaging and trigger keys, get no mapping from
            // this table.
            NameConversionTable.Add("YRefValue", "Ref Value");
            NameConversionTable.Add("YScalePerDiv", "Scale/Div");
            NameConversionTable.Add(SpuriousEmissionNameStrings.AutoScaling, "Auto Scaling");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStateArray, "Range State");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStartFrequencyArray, "Start Freq");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStopFrequencyArray, "Stop Freq");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeResBwArray, "Res Bw");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeResBwModeArray, "Res BW Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RnageVideoBwArray, "Video BW");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeVideoBwModeArray, "Video BW Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeFilterTypeArray, "Filter Type");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStartLimitArray, "Abs Start Limit");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeStopLimitArray, "Abs Stop Limit");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeLimitModeArray, "Abs Stop Limit Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePeakExcursionArray, "Peak Excursn");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePeakThresholdArray, "Pk Threshold");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeDetector1Array, "Detector 1");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeDetector2Array, "Detector 2");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeSweepTimeArray, "Sweep Time");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeSweepTimeModeArray, "Sweep Time Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePointsArray, "Points");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangePointsModeArray, "Points Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeIfGainStateArray, "IF Gain State");
            NameConversionTable.Add(SpuriousEmissionNameStrings.RangeIfGainAutoArray, "IF Gain Auto");
            NameConversionTable.Add(SpuriousEmissionNameStrings.MeasType, "Meas Type");     
            NameConversionTable.Add(SpuriousEmissionNameStrings.ReportModeSelection, "Spurious Report Mode");
            NameConversionTable.Add(SpuriousEmissionNameStrings.AutoSweepTimeRules, "Auto Sweep Time Rules");
            NameConversionTable.Add(DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH, "Channel Mean Power");
        }
        
        protected override void AddResults()
        {
            // Result indices run from 1 through 42 inclusive. Each index's data is fetched from
            // the measurement as a sequence, copied into an object array and added under that same
            // index.
            for (int i = 1; i <= 42; ++i)
            {
                Object[] measData = m_spuriousEmissionMeasurement.UpdateMeasReadFetchData(i).ToArray();
                AddMeasResult(i, measData);
            }
        }    
    }
}
