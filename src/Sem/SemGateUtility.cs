/*
 * Fills a swept-bucket preview request, held as the inherited Request, by translating measurement
 * parameter values into the request's own types. Callers reset the request, call the setters they
 * need and then call PreviewSettings. The request keeps every value until the next reset. Enum
 * conversions are switch tables: a known value maps to its request value, and any other value
 * raises a debug assert and then an ArgumentException naming the value. GetRadioDevice chooses
 * which device's channel arrays the callers index.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Types;
using Agilent.SAPhysics.SweptBuckets;
using Agilent.Physics;

using Keysight.SA.Data;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.Sem
{
    public class SemGateUtility : SOAppsGateUtility, ISemGateUtility 
    {
        #region ctor
        /// <summary>
        /// The default constructor leaves the request wrapper factory choice to the base class.
        /// </summary>
        public SemGateUtility() : base()
        {
        }

        /// <summary>
        /// This constructor hands the given factory to the base class, which builds the request
        /// wrapper through it.
        /// </summary>
        public SemGateUtility(ISweptBucketRequestWrapperFactory factory) : base(factory)
        {
        }
        #endregion

        // Filter type, IFBW
        public void SetFilterType(IEnumParameter filterType)
        {
            // This overload converts through the inherited ConvertFilterType.
            Request.RBWType = ConvertFilterType(filterType);
        }

        public void SetFilterType(FilterType filterType)
        {
            // The FilterType overload converts through SemGateUtil.ConvertFilterType instead, so
            // the two overloads take different conversion paths.
            Request.RBWType = SemGateUtil.ConvertFilterType(filterType);
        }

        public RadioDevice GetRadioDevice(IDataDictionary dataDictionary)
        {
            // BTS is the result whenever "MeasMode" is missing or equals SingleCarrier. "Radio
            // Device" is read only in the other cases.
            RadioDevice radioDeviceValue = RadioDevice.BTS;

            // This checks "MeasureMode" from previous code. Our implementation of this calc is called
            // by both gate reference and gate fast, so MeasureMode only exists if additional data objects
            // have been created.
            IEnumParameter measMode = dataDictionary.SafeGet<IEnumParameter>("MeasMode");
            if (measMode != null && (MeasMode)measMode.Value != MeasMode.SingleCarrier)
            {
                IEnumParameter<RadioDevice> SEMData_RadioDevice = dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                radioDeviceValue = SEMData_RadioDevice.Value;
            }
            return radioDeviceValue;
        }

        // RBW
        public void SetRbw(double rbw)
        {
            Request.ResolutionBW = rbw;
        }

        // Center Frequency
        public void SetCenterFrequency(double centerFrequency)
        {
            Request.CenterFrequency = centerFrequency;
        }

        // Data Amount
        public void SetDataAmount(int sweepPoints)
        {
            // The value is the number of sweep points and is stored unchanged as the data amount.
            Request.DataAmount = sweepPoints;
        }

        // Detectors
        public void SetDetectorMode1(MAC.PhysicsEnums.DetectorMode detector)
        {
            // The detector passes through SemGateUtil.ConvertDetectorType, which takes and returns
            // the same enum type.
            Request.DetectorMode1 = ConvertDetectorMode(detector);
        }

        #region Gate Method
        //Frame trigger sync in frame terms
        public void SetFrameTrigSync(IEnumParameter frameTrigSync)
        {
            // Here the frame trigger sync source is converted to another member of the same enum
            // through a fixed table.
            Request.FrameTrigSync = ConvertPeriodTrigSyncSource(frameTrigSync);
        }

        public void SetGateSource(IEnumParameter gateSource)
        {
            // This overload handles enum trigger sources. A PXI source must use the integer
            // backplane-line overload, because the enum table has no PXI case.
            Request.GateSource = ConvertGateSource(gateSource);
        }

        public void SetGateSource(IIntParameter pxiBackplaneTriggerLine)
        {
            Request.GateSource = ConvertGateSource(pxiBackplaneTriggerLine);
        }

        public void SetGateType(IEnumParameter gateControl)
        {
            Request.GateType = ConvertGateType(gateControl);
        }
        #endregion gate method
   
        // LO Mode
        public void SetLOMode(LOMode loMode)
        {
            // The LO mode is stored as given. GetLoMode in SemGateMinFastDepInfo is what produces
            // it there.
            Request.LOMode = loMode;
        }

        // Span
        public void SetSpan(double span)
        {
            Request.Span = span;
        }

        // Sweep Time
        public void SetSweepTime(double sweepTime)
        {
            Request.SweepTime = sweepTime;
        }

        // Track Gen State
        public void SetTGState(bool tgState)
        {
            // SemGateMinFastDepInfo always passes false here.
            Request.TGState = tgState;
        }

        // Video BW
        public void SetVideoBW1(double vbw)
        {
            Request.VideoBW1 = vbw;
        }

        #region Conversion functions
        private static MAC.PhysicsEnums.DetectorMode ConvertDetectorMode(MAC.PhysicsEnums.DetectorMode detector)
        {
            return SemGateUtil.ConvertDetectorType(detector);
        }

        ///<summary> Convert Gate Source </summary>
        private static Types.PeriodTrigSyncSource ConvertPeriodTrigSyncSource(IEnumParameter frameTrigSync)
        {
            // The parameter's value is cast to PeriodTrigSyncSource. Six listed values each return
            // a different member of the same enum, and anything else asserts and throws.
            switch ((Types.PeriodTrigSyncSource)frameTrigSync.Value)
            {
                case Types.PeriodTrigSyncSource.Q:
                    return Types.PeriodTrigSyncSource.DivingBoard;
                case Types.PeriodTrigSyncSource.I:
                    return Types.PeriodTrigSyncSource.Pressure;
                case Types.PeriodTrigSyncSource.RF1:
                    return Types.PeriodTrigSyncSource.SignalDetect0;
                case Types.PeriodTrigSyncSource.RF0:
                    return Types.PeriodTrigSyncSource.SignalDetect1;
                case Types.PeriodTrigSyncSource.Free:
                    return Types.PeriodTrigSyncSource.Immediate;
                case Types.PeriodTrigSyncSource.PXI:
                    return Types.PeriodTrigSyncSource.Pretzel;
                default:
                    AssertUtil.DebugAssert("SemGateUtilWrapper.SetFrameTriggerSync", false,
                                            "Unknown Frame Trigger Sync Source: " + frameTrigSync.Value, string.Empty, null);
                    throw new System.ArgumentException("Unknown Frame Trigger Sync Source: " + frameTrigSync.Value.ToString());
            }
        }

        private static GateSource ConvertGateSource(IEnumParameter gateSource)
        {
            
            // Nine trigger sources map one-to-one onto GateSource values. TriggerSource.PXI and
            // any other unlisted value go to the default branch and throw ArgumentException.
            switch ((TriggerSource)gateSource.Value)
            {
                case TriggerSource.RfBurst:
                    return GateSource.RfBurst;
                case TriggerSource.Video:
                    return GateSource.Video;
                case TriggerSource.Periodic:
                    return GateSource.PeriodicTimer;
                case TriggerSource.External2:
                    return GateSource.Ext2;
                case TriggerSource.External1:
                    return GateSource.Ext1;
                case TriggerSource.Line:
                    return GateSource.Line;
                case TriggerSource.E1439x_Port1:
                    return GateSource.Port1;
                case TriggerSource.E1439x_Port2:
                    return GateSource.Port2;
                case TriggerSource.E1439x_Port3:
                    return GateSource.Port3;
                default:
                    AssertUtil.DebugAssert("SemGateUtilWrapper.SetGateSource", false,
                                            "Unknown Gate Source: " + gateSource.Value, string.Empty, null);
                    throw new System.ArgumentException("Unknown Gate Source: " + gateSource.Value.ToString());
            }
        }

        private static GateSource ConvertGateSource(IIntParameter pxiLine)
        {
            switch (pxiLine.Value)
            {
                case 0: 
                    return GateSource.PxiLine0;
                case 1: 
                    return GateSource.PxiLine1;
                case 2: 
                    return GateSource.PxiLine2;
                case 3: 
                    return GateSource.PxiLine3;
                case 4: 
                    return GateSource.PxiLine4;
                case 5: 
                    return GateSource.PxiLine5;
                case 6: 
                    return GateSource.PxiLine6;
                case 7: 
                    return GateSource.PxiLine7;
                default:
                    AssertUtil.DebugAssert("SemGateUtilWrapper.SetGateSource", false,
                                            "Unknown Gate Source: PXI" + pxiLine.Value, string.Empty, null);
                    throw new System.ArgumentException("Unknown Gate Source: PXI" + pxiLine.Value);
            }
        }

        private static Agilent.Physics.GateType ConvertGateType(IEnumParameter gateControl)
        {
            // The gate control value is cast to GateControl before SemGateUtil does the
            // conversion.
            return SemGateUtil.ConvertGateType((GateControl)gateControl.Value);
        }
        #endregion
    }
}
