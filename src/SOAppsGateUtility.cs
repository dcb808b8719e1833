using BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements
{
    using Agilent.Physics;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics.SweptBuckets;
    using Keysight.SA.Data;
    using System;


    /// <summary>
    /// SOApps gate utility wrapper. This class is to simplify the exposure of gate utility settings for various applications
    /// using the gate utility. The swept bucket request is wrapped to present public methods and properties.
    /// </summary>
    public class SOAppsGateUtility : ISOAppsGateUtility
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SOAppsGateUtility"/> class.
        /// </summary>
        public SOAppsGateUtility()
            : this(new SingletonSweptBucketRequestWrapperFactory())
        {
        }

        public SOAppsGateUtility(ISweptBucketRequestWrapperFactory factory)
        {
            // The default factory returns one shared request, so every instance built with it
            // writes to and previews the same settings.
            this.Request = factory.CreateRquest();
        }


        public ISweptBucketRequestWrapper Request { get; private set; }

        /// <summary>
        /// Reset acts on the shared request and so clears settings that other users of that request
        /// have set too.
        /// </summary>
        public void ResetRequest()
        {
            Request.Reset();
        }

        /// <summary>
        /// Preview available setting with inputs
        /// </summary>
        /// <returns></returns>
        public CompleteEventArgs PreviewSettings()
        {
            //sometimes the swept buckets preview is disabled, just ignore and return empty request
            if (IoUtils.IsSwappedBucketsPreviewDisabled)
            {
                // With preview disabled, an empty CompleteEventArgs is returned and the request is
                // not asked for a preview.
                return new CompleteEventArgs();
            }
            return Request.PreviewSettings();
        }

        /// <summary>
        /// Set up gate compensation mode with data dictionary
        /// </summary>
        /// <param name="dataDictionary"></param>
        public void SetGateCompensationMode(IDataDictionary dataDictionary)
        {
            // The value is cast straight to GateDelayCompensation; a value outside Auto, Fast and
            // Fine throws ArgumentOutOfRangeException in the conversion.
            IEnumParameter param = dataDictionary.SafeGet<IEnumParameter>("GateDelayCompensation");

            var gateDelayCompensation = (GateDelayCompensation)param.Value;
            Request.GateCompensationMode = ConvertGateCompensationMode(gateDelayCompensation);
        }

        /// <summary>
        /// Set up gate delay with data dictionary
        /// </summary>
        /// <param name="dataDictionary"></param>
        public void SetGateDelay(IDataDictionary dataDictionary)
        {
            ITimeParameter param = dataDictionary.SafeGet<ITimeParameter>("GateDelay");

            Request.GateDelay = param.Value;
        }

        /// <summary>
        /// Set up gate length with data dictionary
        /// </summary>
        /// <param name="dataDictionary"></param>
        public void SetGateLength(IDataDictionary dataDictionary)
        {
            ITimeParameter param = dataDictionary.SafeGet<ITimeParameter>("GateLength");

            Request.GateDuration = param.Value;
        }

        /// <summary>
        /// Set up RBW with data dictionary
        /// </summary>
        /// <param name="dataDictionary"></param>
        public void SetRbw(IDataDictionary dataDictionary)
        {
            // Find the parameter holder for the [FREQ:RES].
            IFrequencyParameter param = dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");

            Request.ResolutionBW = param.Value;
        }

        /// <summary>
        /// Set up filter type with data dictionary
        /// </summary>
        /// <param name="dataDictionary"></param>
        public void SetFilterType(IDataDictionary dataDictionary)
        {
            // Find the parameter holder for the [FILTER:RBW].
            IEnumParameter param = dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");

            // Only Gaussian and Flattop map to a filter type; any other shape throws
            // InvalidOperationException before the request changes.
            SetFilterType(ConvertFilterType(param));
        }

        /// <summary>
        /// Set up RBW filter type with filter type enum (RBWType) 
        /// </summary>
        /// <param name="filterType"></param>
        public void SetFilterType(MAC.PhysicsEnums.RBWType filterType)
        {
            Request.RBWType = filterType;
        }

        /// <summary>
        /// Set up gate method with gate method enum (GateMethod)
        /// </summary>
        /// <param name="gateMethod"></param>
        public void SetGateMethod(Agilent.Physics.GateMethod gateMethod)
        {
            Request.GateMethod = gateMethod;
        }

        /// <summary>
        /// Disable gate control selection when trigger source is either RF Burst or Video
        /// </summary>
        /// <param name="gateControl"></param>
        /// <param name="gateSource"></param>
        public static void SetGateControl(IEnumParameter gateControl, IEnumParameter gateSource)
        {
            // Both parameters are required; if either is null the control is left untouched.
            if (gateControl == null || gateSource == null)
                return;

            var triggerSource = (TriggerSource) gateSource.Value;

            // RF burst and video gate sources accept only edge gate control, so the control is
            // forced to Edge and then locked so the user cannot pick another mode.
            if (triggerSource == TriggerSource.RFBurst || triggerSource == TriggerSource.Video)
            {
                if ((GateControl) gateControl.Value != GateControl.Edge)
                {
                    // enable first so the value can be changed
                    gateControl.Enabled = true;
                    gateControl.Value = GateControl.Edge;
                }

                // The message is set before disabling so it is in place once the control is
                // disabled.
                gateControl.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.DisableGateControlMessage);
                gateControl.Enabled = false;
            }
            else
            {
                // reset for previousily disabled
                if (!gateControl.Enabled)
                    gateControl.Enabled = true;
            }
        }

        /// <summary>
        /// Convert filter type from SA framework to gate utility specific filter type
        /// </summary>
        /// <param name="filterType"></param>
        /// <returns></returns>
        protected static RBWType ConvertFilterType(IEnumParameter filterType)
        {
            var type = (FilterType)filterType.Value;

            switch (type)
            {
                case FilterType.Gaussian:
                    return RBWType.Gaussian;

                case FilterType.Flattop:
                    return RBWType.Flattop;

                default:
                    // The message is built from the parameter object itself, not its value.
                    string message = $"Unknown filter type, {filterType}.";
                    // The debug assert stops debug runs here; release runs still throw.
                    AssertUtil.DebugAssert("SOAppsGateUtilWrapper.ConvertFilterType", false, message);
                    throw new InvalidOperationException("SOAppsGateUtilWrapper.ConvertFilterType: " + message);
            }
        }


        private static Agilent.Physics.GateCompensationMode ConvertGateCompensationMode(GateDelayCompensation gateDelayCompensation)
        {
            switch (gateDelayCompensation)
            {
                case GateDelayCompensation.Auto:
                    return Agilent.Physics.GateCompensationMode.Auto;
                case GateDelayCompensation.Fast:
                    return Agilent.Physics.GateCompensationMode.Fast;
                case GateDelayCompensation.Fine:
                    return Agilent.Physics.GateCompensationMode.Fine;
                default:
                    string msg = $"SOAppsGateUtilWrapper.ConvertGateCompensationMode: Unknown gate compensation mode, {gateDelayCompensation}";
                    BriroDor.Utils.AssertUtil.DebugAssert("SOAppsGateUtilWrapper.ConvertGateCompensationMode",false, msg);
                    // The message already starts with the method name, so the text repeats it.
                    throw new ArgumentOutOfRangeException("SOAppsGateUtilWrapper.ConvertGateCompensationMode" + msg);
            }
        }

    }
}
