using System.Linq;
using Keysight.SA.Data;
using BriroDor.GpsaEngine;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// EMI limit line serializer class for importing and exporting user limit line from and to CSV format.
    /// </summary>
    public class FreqScanLimitLineSerializer : LimitLineSerializer
    {
        private FreqScanMeasurement m_meas;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="limitParamFactory"></param>
        /// <param name="meas"></param>
        public FreqScanLimitLineSerializer(ILimitLineSerializer limitParamFactory, Application.IMeasurement meas)
            : base(limitParamFactory, meas.ScpiName, meas)
        {
            m_meas = meas as FreqScanMeasurement;
        }

        /// <summary>
        /// Import limit string from file given by stream reader.
        /// </summary>
        /// <param name="index">user limit line index</param>
        /// <param name="text">stream reader</param>
        protected override void ImportLimitString(int index, string text)
        {
            base.ImportLimitString(index, text);
            // Each imported limit line is switched on straight away, so it takes part in
            // signal-list deltas without a separate enable step.
            m_meas.LimitHandler[index].On = true;
        }
    }
}
