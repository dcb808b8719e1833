/*
 * Recomputes the lower mask point count from the time points list. Both lower amplitude list dep
 * infos name this type among their superiors.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using InstrConf = BriroDor.InstConfInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Keeps *PvT_LowerMaskPoints* equal to the length of *PvT_LowerMaskTimePointsList*.
    /// </summary>
    public class LowerMaskPointsDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter m_LowerMaskPoints;
        private IListParameter m_LowerMaskTimePointsList;

        public LowerMaskPointsDepInfo(
            IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("PvT_LowerMaskPoints"),
            data,
            new[] { typeof(LowerMaskTimePointsListDepInfo) })
        {
            m_LowerMaskPoints = data.SafeBind("PvT_LowerMaskPoints", typeof(IIntParameter)) as IIntParameter;
            m_LowerMaskTimePointsList = data.SafeBind("PvT_LowerMaskTimePointsList", typeof(IListParameter)) as IListParameter;
        }

        /// <summary>
        /// Only the length of the list matters, not its values. For example, four time points set 4
        /// and an empty list sets 0. CustomMaskAmpListDepInfoBase.Adjust sizes the lower amplitude
        /// lists to this count, so changing it changes how many amplitudes they hold.
        /// </summary>
        public override void Adjust()
        {
            var curArray = m_LowerMaskTimePointsList.Value;

            m_LowerMaskPoints.Value = curArray.Length;
        }
    }
}
