/*
 * Builds the keyed result parameters for a CDMA 2k code domain power measurement: a fixed-size
 * array of traces, two separate float traces, and a long set of double, integer, enum and boolean
 * scalar results. The constructor runs two passes in a set order. The first pass allocates every
 * parameter object. The second gives each object its key from NameStrings, plus a default value, a
 * save/recall type and, for most doubles, permission to hold NaN. The second pass writes to the
 * objects the first pass made, so the two calls cannot be swapped.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using BriroDor.Data;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Factory for all CDMA 2k Code Domain Power measurement results state objects.
    /// </summary>
    [DesignerCategory("")]
    public class CdpResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Number of traces in code domain measurement.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = 13;

        // Traces

        private SAListParameterArray<float> _traceArray;
        /// <summary>
        /// The symbol-width trace lives outside the 13-slot trace array as its own float list.
        /// InitializeDataObjects gives it only a key, with no size or save/recall type.
        /// </summary>
        private SAListParameter<float> _traceSymbolWidth;
        /// <summary>
        /// The demodulated bits are held as floats like the other traces, in a list keyed on its
        /// own, not as a slot of the trace array.
        /// </summary>
        private SAListParameter<float> _traceDemodBits;

        // Scalars

        private IDoubleParameter _sresSymbolEvmRms;
        /// <summary>
        /// All double results share one setup in InitializeDataObjects: a key, NanAllowed set to
        /// true, a default of 0.0 and SessionUse. Only the time offset adds an accuracy setting.
        /// </summary>
        private IDoubleParameter _sresSymbolEvmPeak;
        private IDoubleParameter _sresSymbolMagError;
        private IDoubleParameter _sresSymbolPhaseError;
        private IDoubleParameter _sresTotalPowerByChip;
        private IDoubleParameter _sresAvgChannelPower;
        private IDoubleParameter _sresTotalPowerByCdp;
        private IDoubleParameter _sresTotalActivePower;
        private IDoubleParameter _sresPilotPower;
        private IDoubleParameter _sresMaxActivePower;
        private IDoubleParameter _sresAvgActivePower;
        private IDoubleParameter _sresMaxInactivePower;
        private IDoubleParameter _sresAvgInactivePower;
        /// <summary>
        /// Integer results such as this count get no NanAllowed setting, since an int cannot hold
        /// NaN. They start at their DefaultValue of 0 instead.
        /// </summary>
        private IIntParameter _sresNumOfActiveChannel;
        private IDoubleParameter _sresPSchPower;
        private IDoubleParameter _sresSSchPower;
        private IDoubleParameter _sresIChanAvgActivePower;
        private IDoubleParameter _sresIChanMaxInactivePower;
        private IDoubleParameter _sresQChanAvgActivePower;
        private IDoubleParameter _sresQChanMaxInactivePower;
        private IIntParameter _sresModScheme;
        private IDoubleParameter _sresChannelCde;
        private IDoubleParameter _sresTimeOffset;
        private IIntParameter _sresMeasOffsetSlotIndex;
        private IDoubleParameter _sresIChanAvgInactivePower;
        private IDoubleParameter _sresQChanAvgInactivePower;
        private IIntParameter _sresNumPilotBits;
        private IDoubleParameter _sresSampleRate;        
        private IIntParameter _sresCodeLevel;
        private IIntParameter _sresCodeNumber;
        /// <summary>
        /// The field is typed only by the interface, but CreateDataObjects builds it as an enum
        /// parameter over DemodIqBranchType. Any default or value set through it must therefore be
        /// a member of that enum.
        /// </summary>
        private IEnumParameter _sresIqPart;
        private IIntParameter _sresMeasOffset;
        private IIntParameter _sresMeasInterval;
        private IBooleanParameter _sresCodeDomainComposite;
        private IIntParameter _sresCodeDomainCompositeSymbolRate;
        /// <summary>
        /// This is the only numeric scalar whose default is not zero. InitializeDataObjects sets it
        /// to 64.
        /// </summary>
        private IIntParameter _sresBaseCodeLength;
        
        /// <summary>
        /// Factory for Code Domain Power measurement results.
        /// </summary>
        public CdpResultStateFactory()
        {
            // The order matters. InitializeDataObjects sets Key, DefaultValue and SaveRecallType
            // on every field, so it would throw a NullReferenceException if CreateDataObjects had
            // not already filled those fields.
            CreateDataObjects();
            InitializeDataObjects();
        }

        ///<summary>
        /// Creates data objects for this factory, specifying which type
        /// of data object to create.
        ///</summary>
        private void CreateDataObjects()
        {
            // Traces
            _traceArray = new SAListParameterArray<float>();
            // The two single traces are created as plain lists, while the trace array is a
            // separate container whose slot count is set later through Size.
            _traceSymbolWidth = new SAListParameter<float>();
            _traceDemodBits = new SAListParameter<float>();

            // Settings
            _sresSymbolEvmRms = new DoubleParameter();
            _sresSymbolEvmPeak = new DoubleParameter();
            _sresSymbolMagError = new DoubleParameter();
            _sresSymbolPhaseError = new DoubleParameter();
            _sresTotalPowerByChip = new DoubleParameter();
            _sresAvgChannelPower = new DoubleParameter();
            _sresTotalPowerByCdp = new DoubleParameter();
            _sresTotalActivePower = new DoubleParameter();
            _sresPilotPower = new DoubleParameter();
            _sresMaxActivePower = new DoubleParameter();
            _sresAvgActivePower = new DoubleParameter();
            _sresMaxInactivePower = new DoubleParameter();
            _sresAvgInactivePower = new DoubleParameter();
            _sresNumOfActiveChannel = new IntParameter();
            _sresPSchPower = new DoubleParameter();
            _sresSSchPower = new DoubleParameter();
            _sresIChanAvgActivePower = new DoubleParameter();
            _sresIChanMaxInactivePower = new DoubleParameter();
            _sresQChanAvgActivePower = new DoubleParameter();
            _sresQChanMaxInactivePower = new DoubleParameter();
            _sresModScheme = new IntParameter();
            _sresChannelCde = new DoubleParameter();
            _sresTimeOffset = new DoubleParameter();
            _sresMeasOffsetSlotIndex = new IntParameter();
            _sresIChanAvgInactivePower = new DoubleParameter();
            _sresQChanAvgInactivePower = new DoubleParameter();
            _sresNumPilotBits = new IntParameter();
            _sresSampleRate = new DoubleParameter();
            _sresCodeLevel = new IntParameter();
            _sresCodeNumber = new IntParameter();
            // The generic argument binds this parameter to DemodIqBranchType, which is what lets
            // InitializeDataObjects give it Q_PHASE as its default. The false and null constructor
            // arguments are passed as they stand.
            _sresIqPart = new EnumParameter<DemodIqBranchType>(false, null);
            _sresMeasOffset = new IntParameter();
            _sresMeasInterval = new IntParameter();
            // The composite flag is the only boolean result in the set. Its default of true is
            // assigned in InitializeDataObjects, not here.
            _sresCodeDomainComposite = new BooleanParameter();
            _sresCodeDomainCompositeSymbolRate = new IntParameter();
            _sresBaseCodeLength = new IntParameter();
        }

        ///<summary>
        /// Initializes the data objects for this factory - primarily to
        /// initialize the key for a name/value pair for a data object.
        ///</summary>
        private void InitializeDataObjects()
        {
            //---------------
            // Traces
            //---------------
            _traceArray.Key = NameStrings.TraceArray;
            // Size ties the array's slot count to NUM_OF_MEAS_TRACES. With the constant at 13, the
            // array holds 13 traces, and changing the constant resizes it with no other edit here.
            _traceArray.Size = NUM_OF_MEAS_TRACES; // num of code domain traces
            // Only the trace array is given ShortForm. Most scalars below get SessionUse instead,
            // and the two single traces get no save/recall type in this method.
            _traceArray.SaveRecallType = SaveRecallType.ShortForm;
            _traceSymbolWidth.Key = NameStrings.TraceSymbolWidth;
            _traceDemodBits.Key = NameStrings.TraceDemodBits;

            //---------------
            // Settings
            //---------------
            _sresSymbolEvmRms.Key = NameStrings.SresSymbolEvmRms;
            // NanAllowed lets a not-a-number result be stored in this double. DefaultValue 0.0 is
            // the value the parameter starts from before any result is written.
            _sresSymbolEvmRms.NanAllowed = true;
            _sresSymbolEvmRms.DefaultValue = 0.0;
            _sresSymbolEvmRms.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresSymbolEvmPeak.Key = NameStrings.SresSymbolEvmPeak;
            _sresSymbolEvmPeak.NanAllowed = true;
            _sresSymbolEvmPeak.DefaultValue = 0.0;
            _sresSymbolEvmPeak.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresSymbolMagError.Key = NameStrings.SresSymbolMagError;
            _sresSymbolMagError.NanAllowed = true;
            _sresSymbolMagError.DefaultValue = 0.0;
            _sresSymbolMagError.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresSymbolPhaseError.Key = NameStrings.SresSymbolPhaseError;
            _sresSymbolPhaseError.NanAllowed = true;
            _sresSymbolPhaseError.DefaultValue = 0.0;
            _sresSymbolPhaseError.SaveRecallType = SaveRecallType.SessionUse;
            
            // The chip-based and CDP-based total powers have identical settings. Only their keys
            // tell them apart, so swapping the NameStrings entries would swap the results.
            _sresTotalPowerByChip.Key = NameStrings.SresTotalPowerByChip;
            _sresTotalPowerByChip.NanAllowed = true;
            _sresTotalPowerByChip.DefaultValue = 0.0;
            _sresTotalPowerByChip.SaveRecallType = SaveRecallType.SessionUse;

            _sresAvgChannelPower.Key = NameStrings.SresAvgChannelPower;
            _sresAvgChannelPower.NanAllowed = true;
            _sresAvgChannelPower.DefaultValue = 0.0;
            _sresAvgChannelPower.SaveRecallType = SaveRecallType.SessionUse;

            _sresTotalPowerByCdp.Key = NameStrings.SresTotalPowerByCdp;
            _sresTotalPowerByCdp.NanAllowed = true;
            _sresTotalPowerByCdp.DefaultValue = 0.0;
            _sresTotalPowerByCdp.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresTotalActivePower.Key = NameStrings.SresTotalActivePower;
            _sresTotalActivePower.NanAllowed = true;
            _sresTotalActivePower.DefaultValue = 0.0;
            _sresTotalActivePower.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresPilotPower.Key = NameStrings.SresPilotPower;
            _sresPilotPower.NanAllowed = true;
            _sresPilotPower.DefaultValue = 0.0;
            _sresPilotPower.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresMaxActivePower.Key = NameStrings.SresMaxActivePower;
            _sresMaxActivePower.NanAllowed = true;
            _sresMaxActivePower.DefaultValue = 0.0;
            _sresMaxActivePower.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresAvgActivePower.Key = NameStrings.SresAvgActivePower;
            _sresAvgActivePower.NanAllowed = true;
            _sresAvgActivePower.DefaultValue = 0.0;
            _sresAvgActivePower.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresMaxInactivePower.Key = NameStrings.SresMaxInactivePower;
            _sresMaxInactivePower.NanAllowed = true;
            _sresMaxInactivePower.DefaultValue = 0.0;
            _sresMaxInactivePower.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresAvgInactivePower.Key = NameStrings.SresAvgInactivePower;
            _sresAvgInactivePower.NanAllowed = true;
            _sresAvgInactivePower.DefaultValue = 0.0;
            _sresAvgInactivePower.SaveRecallType = SaveRecallType.SessionUse;
            
            // Unlike the doubles around it, this count has no NanAllowed line. It just takes a
            // key, a default of 0 and SessionUse.
            _sresNumOfActiveChannel.Key = NameStrings.SresNumOfActiveChannel;
            _sresNumOfActiveChannel.DefaultValue = 0;
            _sresNumOfActiveChannel.SaveRecallType = SaveRecallType.SessionUse;

            _sresPSchPower.Key = NameStrings.SresPSchPower;
            _sresPSchPower.NanAllowed = true;
            _sresPSchPower.DefaultValue = 0.0;
            _sresPSchPower.SaveRecallType = SaveRecallType.SessionUse;

            _sresSSchPower.Key = NameStrings.SresSSchPower;
            _sresSSchPower.NanAllowed = true;
            _sresSSchPower.DefaultValue = 0.0;
            _sresSSchPower.SaveRecallType = SaveRecallType.SessionUse;

            // Accuracy is placed between NanAllowed and DefaultValue here. The set of settings is
            // otherwise the same four used for the other doubles.
            _sresTimeOffset.Key = NameStrings.SresTimeOffset;
            _sresTimeOffset.NanAllowed = true;
            // The time offset is the only scalar in this method given an Accuracy, built with
            // AccuracyFactory.Fixed(3).
            _sresTimeOffset.Accuracy = AccuracyFactory.Fixed(3);
            _sresTimeOffset.DefaultValue = 0.0;
            _sresTimeOffset.SaveRecallType = SaveRecallType.SessionUse;

            _sresIChanAvgActivePower.Key = NameStrings.SresIChanAvgActivePower;
            _sresIChanAvgActivePower.NanAllowed = true;
            _sresIChanAvgActivePower.DefaultValue = 0.0;
            _sresIChanAvgActivePower.SaveRecallType = SaveRecallType.SessionUse;

            _sresIChanMaxInactivePower.Key = NameStrings.SresIChanMaxInactivePower;
            _sresIChanMaxInactivePower.NanAllowed = true;
            _sresIChanMaxInactivePower.DefaultValue = 0.0;
            _sresIChanMaxInactivePower.SaveRecallType = SaveRecallType.SessionUse;

            _sresQChanAvgActivePower.Key = NameStrings.SresQChanAvgActivePower;
            _sresQChanAvgActivePower.NanAllowed = true;
            _sresQChanAvgActivePower.DefaultValue = 0.0;
            _sresQChanAvgActivePower.SaveRecallType = SaveRecallType.SessionUse;

            _sresQChanMaxInactivePower.Key = NameStrings.SresQChanMaxInactivePower;
            _sresQChanMaxInactivePower.NanAllowed = true;
            _sresQChanMaxInactivePower.DefaultValue = 0.0;
            _sresQChanMaxInactivePower.SaveRecallType = SaveRecallType.SessionUse;

            // The modulation scheme is held as a plain integer defaulting to 0, not as an enum
            // parameter like the I/Q part.
            _sresModScheme.Key = NameStrings.SresModScheme;
            _sresModScheme.DefaultValue = 0;
            _sresModScheme.SaveRecallType = SaveRecallType.SessionUse;

            _sresChannelCde.Key = NameStrings.SresChannelCde;
            _sresChannelCde.NanAllowed = true;
            _sresChannelCde.DefaultValue = 0.0;
            _sresChannelCde.SaveRecallType = SaveRecallType.SessionUse;

            _sresIChanAvgInactivePower.Key = NameStrings.SresIChanAvgInactivePower;
            _sresIChanAvgInactivePower.NanAllowed = true;
            _sresIChanAvgInactivePower.DefaultValue = 0.0;
            _sresIChanAvgInactivePower.SaveRecallType = SaveRecallType.SessionUse;

            _sresQChanAvgInactivePower.Key = NameStrings.SresQChanAvgInactivePower;
            _sresQChanAvgInactivePower.NanAllowed = true;
            _sresQChanAvgInactivePower.DefaultValue = 0.0;
            _sresQChanAvgInactivePower.SaveRecallType = SaveRecallType.SessionUse;

            // The pilot bit count is an integer result with the same key, default 0 and SessionUse
            // pattern as the other counts.
            _sresNumPilotBits.Key = NameStrings.SresNumPilotBits;
            _sresNumPilotBits.DefaultValue = 0;
            _sresNumPilotBits.SaveRecallType = SaveRecallType.SessionUse;

            _sresSampleRate.Key = NameStrings.SresSampleRate;
            _sresSampleRate.NanAllowed = true;
            _sresSampleRate.DefaultValue = 0.0;
            _sresSampleRate.SaveRecallType = SaveRecallType.SessionUse;

            _sresBaseCodeLength.Key = NameStrings.SresBaseCodeLength;
            // The base code length starts at 64 rather than 0. No SaveRecallType is assigned to it
            // in this method, so it keeps whatever value that property already has on a new
            // IntParameter.
            _sresBaseCodeLength.DefaultValue = 64;
            
            _sresCodeLevel.SaveRecallType = SaveRecallType.SessionUse;
            _sresCodeLevel.Key = NameStrings.SresCodeLevel;
            _sresCodeLevel.DefaultValue = 0;
            _sresCodeLevel.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresCodeNumber.Key = NameStrings.SresCodeNumber;
            _sresCodeNumber.DefaultValue = 0;
            _sresCodeNumber.SaveRecallType = SaveRecallType.SessionUse;
            
            // I or Q?
            _sresIqPart.Key = NameStrings.SresIqPart;
            _sresIqPart.Key = NameStrings.SresIqPart;
            _sresIqPart.DefaultValue = DemodIqBranchType.Q_PHASE;
            _sresIqPart.SaveRecallType = SaveRecallType.SessionUse;

            // The measurement offset and interval are integer results. Both default to 0 and are
            // kept for session use only.
            _sresMeasOffset.Key = NameStrings.SresMeasOffset;
            _sresMeasOffset.DefaultValue = 0;
            _sresMeasOffset.SaveRecallType = SaveRecallType.SessionUse;
            
            _sresMeasInterval.Key = NameStrings.SresMeasInterval;
            _sresMeasInterval.DefaultValue = 0;
            _sresMeasInterval.SaveRecallType = SaveRecallType.SessionUse;

            _sresCodeDomainComposite.Key = NameStrings.SresCodeDomainComposite;
            // The composite view defaults to on, and its matching symbol rate below defaults to 0.
            _sresCodeDomainComposite.DefaultValue = true;
            _sresCodeDomainComposite.SaveRecallType = SaveRecallType.SessionUse;

            // This integer pairs with the composite flag above and follows the same key, default 0
            // and SessionUse pattern as the other integer results.
            _sresCodeDomainCompositeSymbolRate.Key = NameStrings.SresCodeDomainCompositeSymbolRate;
            _sresCodeDomainCompositeSymbolRate.DefaultValue = 0;
            _sresCodeDomainCompositeSymbolRate.SaveRecallType = SaveRecallType.SessionUse;

        }
    }
}
