/*
 * Creates the result parameters that the TxSpur measurement fills in: mean power, four-slot lists
 * of worst-spur values, a trace array, the worst region index and a pass/fail flag. Every numeric
 * result starts at -999, except the region index, which starts at 0. Only pass/fail is saved,
 * through its SCPI command, and this factory binds no commands itself.
 */
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class ResultStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Mean power has a starting Value of -999 but no DefaultValue set.
        /// </summary>
        DoubleParameter m_meanPower;
        SAListParameter<double> m_worstSpurFreqOffset;
        SAListParameter<double> m_worstSpurAmpl;
        SAListParameter<double> m_worstSpurDeltaLimit;
        SAListParameter<double> m_worstSpurDeltaCarrier;
        SAListParameterArray<double> m_traceArray;
        IIntParameter m_worstRegionIndex;

        IBooleanParameter m_passFail;

        public ResultStateFactory()
        {
            DefineDataObjects();
        }

        private void DefineDataObjects()
        {

            m_meanPower = new DoubleParameter()
            {
                Key = "ResMeanPower",
                Value = -999,
                SaveRecallType = SaveRecallType.None
            };
            // These four lists are parallel, with four slots each, the same count as the region
            // lists in ParamStateFactory; slot i of each holds one region's worst-spur offset,
            // amplitude, delta to limit and delta to carrier.
            m_worstSpurFreqOffset = new SAListParameter<double>()
            {
                Key = "ResWorstSpurFreqOffset",
                MaxLength = 4,
                DefaultValue = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                Value = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                SaveRecallType = SaveRecallType.None
            };
            m_worstSpurAmpl = new SAListParameter<double>()
            {
                Key = "ResWorstSpurAmpl",
                MaxLength = 4,
                DefaultValue = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                Value = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                SaveRecallType = SaveRecallType.None
            };
            m_worstSpurDeltaLimit = new SAListParameter<double>()
            {
                Key = "ResWorstSpurDeltaLimit",
                MaxLength = 4,
                DefaultValue = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                Value = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                SaveRecallType = SaveRecallType.None
            };
            m_worstSpurDeltaCarrier = new SAListParameter<double>()
            {
                Key = "ResWorstSpurDeltaCarrier",
                MaxLength = 4,
                DefaultValue = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                Value = new SAListValue<double>(new double[] { -999, -999, -999, -999 }),
                SaveRecallType = SaveRecallType.None
            };
            // Holds 13 lists; no defaults are given, so its contents come from whatever writes the
            // results.
            m_traceArray = new SAListParameterArray<double>()
            {
                Key = "ResultTraceArray",
                Size = 13,
                SaveRecallType = SaveRecallType.None
            };
            // Starts at 0, the first slot of the four-slot result lists.
            m_worstRegionIndex = new IntParameter()
            {
                Key = "ResWorstRegionIndex",
                Value = 0,
                SaveRecallType = SaveRecallType.None
            };
            // This is the only result with SaveRecallType.ScpiCommand; it starts false.
            m_passFail = new BooleanParameter()
            {
                Key = "ResPassFail",
                SaveRecallType = SaveRecallType.ScpiCommand,
                DefaultValue = false,
                Value = false
            };
        }
    }
}
