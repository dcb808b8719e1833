/*
 * Copies span, resolution filter, detector, bandwidth, percentage-power and limit settings from
 * the parameter dictionary into the ObwInterface. Initialize binds nothing, so every value is
 * looked up by key each time SetupToMac runs and always reflects the dictionary at that moment.
 */
using System;
using BriroDor.MAC.Sequencer;
using BriroDor.Measurements.TestModel;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapObwMeasurement : FlexCapLeasedMeasurementBase
    {
        public FlexCapObwMeasurement(ObwInterface obwInterface)
            : base("OBW", obwInterface)
        {
        }

        protected override void Initialize()
        {
        }

        public override void SetupToMac()
        {
            BriroDor.MAC.Sequencer.ObwInterface obwInterface = m_MacInterface as BriroDor.MAC.Sequencer.ObwInterface;
            
            bool isBase = FlexCapCommonFunctions.IsBase(m_Dict);

            obwInterface.ObwSpan = m_Dict.SafeGet<IFrequencyParameter>("Span").Value;
            // The noise-bandwidth ratio is chosen from the resolution filter shape: Flattop gives
            // 1.013, and every other shape gives 1.0559.
            if ((FilterType)((IEnumParameter)m_Dict["Resolution Bandwidth Shape"]).Value == FilterType.Flattop)
            {
                obwInterface.ObwNoiseBwRatio = 1.013;
            }
            else
            {
                obwInterface.ObwNoiseBwRatio = 1.0559;
            }

            obwInterface.Xdb = DDUtil.ExtractDoubleVal(m_Dict, "x DB");
            obwInterface.ObwDetectorMode = (Detector)DDUtil.ExtractEnumVal(m_Dict, "Detector");
            // The filter shape is sent as the string form of the parameter's Value, not as a
            // numeric code.
            obwInterface.ObwResolutionBWType = ((IEnumParameter)m_Dict["Resolution Bandwidth Shape"]).Value.ToString();
            obwInterface.ObwVideoBW = DDUtil.ExtractDoubleVal(m_Dict, "Video Bandwidth");
            obwInterface.ObwResolutionBW = DDUtil.ExtractDoubleVal(m_Dict, "Resolution Band Width");
            obwInterface.ObwOBWPercentagePwr = DDUtil.ExtractDoubleVal(m_Dict, "OBW Percent Pwr");
            obwInterface.ObwLimit = DDUtil.ExtractDoubleVal(m_Dict, "Limit");
            obwInterface.ObwLimitOn = DDUtil.ExtractBoolVal(m_Dict, "Limit State");
        }
    }
}
