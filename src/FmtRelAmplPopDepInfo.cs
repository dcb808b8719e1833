/*
 * Copies the persisted FmtRelAmplValuesPop lists into the working FmtRelAmplValues array.
 * PonRecallEventDepInfo is its superior, so a power-on persistent recall leads to Adjust, which
 * refreshes elements 0 and 1. A single element change refreshes only that index.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class FmtRelAmplPopDepInfo : ParameterArrayDepInfo
    {
        private static System.Type[] m_sups = new System.Type[] { typeof(PonRecallEventDepInfo) };

        private IListParameterArray m_fmtRelAmplValues;
        private IListParameterArray m_fmtRelAmplValuesPop;

        public FmtRelAmplPopDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("FmtRelAmplValuesPop"), dict, m_sups)
        {
            m_fmtRelAmplValues = dict.SafeGet<IListParameterArray>("FmtRelAmplValues");
            m_fmtRelAmplValuesPop = dict.SafeGet<IListParameterArray>("FmtRelAmplValuesPop");
        }

        private void SynchronizePopToMaskValue(int indexThatChanged)
        {
            double[] valueToUse = (double[])m_fmtRelAmplValuesPop[indexThatChanged].Value.ToArray();
            // An empty persisted list leaves the working element as it was, so an unset pop entry
            // never clears a mask.
            if (valueToUse.Length != 0)
            {
                m_fmtRelAmplValues[indexThatChanged].Value = new SAListValue<double>(valueToUse);
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            SynchronizePopToMaskValue(indexThatChanged);
        }

        public override void Adjust()
        {
            // Elements past index 1 are not refreshed here.
            SynchronizePopToMaskValue(0);
            SynchronizePopToMaskValue(1);
        }
    }
}
