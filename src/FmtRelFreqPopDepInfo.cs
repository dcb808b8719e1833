using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency Checker for FMT Relative Frequency POP values.
    /// This depInfo in essential syncs the various persistent POP values
    /// into the volatile parameters that the rest of the app serves off as
    /// additional PON recalls can be implicitly triggered during the app.
    /// </summary>
    public class FmtRelFreqPopDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The recall event is superior so the live frequency points are refreshed after each
        /// power-on recall.
        /// </summary>
        private static System.Type[] m_sups = new System.Type[] { typeof(PonRecallEventDepInfo) };
        private IListParameterArray m_fmtRelFreqValues;
        private IListParameterArray m_fmtRelFreqValuesPop;

        public FmtRelFreqPopDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("FmtRelFreqValuesPop"), dict, m_sups)
        {
            m_fmtRelFreqValues = dict.SafeGet<IListParameterArray>("FmtRelFreqValues");
            m_fmtRelFreqValuesPop = dict.SafeGet<IListParameterArray>("FmtRelFreqValuesPop");
        }

        private void SynchronizePopToMaskValue(int indexThatChanged)
        {
            double[] valueToUse = (double[])m_fmtRelFreqValuesPop[indexThatChanged].Value.ToArray();
            // An empty saved list means nothing was stored, and the live points are kept.
            if (valueToUse.Length != 0)
            {
                m_fmtRelFreqValues[indexThatChanged].Value = new SAListValue<double>(valueToUse);
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            SynchronizePopToMaskValue(indexThatChanged);
        }

        public override void Adjust()
        {
            // Elements 0 and 1 are both resynced on every adjust, whichever one changed.
            SynchronizePopToMaskValue(0);
            SynchronizePopToMaskValue(1);
        }
    }
}
