/*
 * Base for dependency objects tied to one view's Y auto-scale flag, found by the key each subclass
 * passes. FirstChange and Adjust behave the same way: with the flag on, a sample interval below
 * 1e-12 (0 included) calls AutoScaling_Default, and any other interval calls AutoScaling_TDLTE.
 * Both hooks are empty here.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public abstract class YAutoScaleDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// This is fetched once at construction; if it is absent, FirstChange and Adjust do
        /// nothing.
        /// </summary>
        protected ITimeParameter m_sampleInterval;

        public YAutoScaleDepInfo(IDataDictionary data, string key) : base(PickExternalObject(data, key), data)
        {
            m_sampleInterval = _data["PVT_ActualSampleInterval"] as ITimeParameter;
        }

        static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
        {
            return data.SafeGet<IBooleanParameter>(key);
        }

        public override void FirstChange()
        {
            if (m_sampleInterval == null)
                return;

            if (((IBooleanParameter)ExternalObject).Value)
            {
                // A false flag skips both hooks.
                if (m_sampleInterval.Value < 1e-12)
                {
                    AutoScaling_Default();
                }
                else
                {
                    AutoScaling_TDLTE();
                }
            }
        }

        public override void Adjust()
        {
            if (m_sampleInterval == null)
                return;

            if (((IBooleanParameter)ExternalObject).Value)
            {
                if (m_sampleInterval.Value < 1e-12)
                {
                    AutoScaling_Default();
                }
                else
                {
                    AutoScaling_TDLTE();
                }
            }
        }

        protected virtual void AutoScaling_Default()
        {
        }

        protected virtual void AutoScaling_TDLTE()
        {
        }
    }
}
