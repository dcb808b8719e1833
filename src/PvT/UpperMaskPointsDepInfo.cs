/*
 * Recomputes the upper mask point count from the upper time points list. Both upper amplitude list
 * dep infos name this type among their superiors.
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
    /// Keeps *PvT_UpperMaskPoints* equal to the length of *PvT_UpperMaskTimePointsList*.
    /// </summary>
    public class UpperMaskPointsDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter m_UpperMaskPoints;
        private IListParameter m_UpperMaskTimePointsList;

        public UpperMaskPointsDepInfo(
            IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("PvT_UpperMaskPoints"),
            data,
            new[] { typeof(UpperMaskTimePointsListDepInfo) })
        {
            m_UpperMaskPoints = data.SafeBind("PvT_UpperMaskPoints", typeof(IIntParameter)) as IIntParameter;
            m_UpperMaskTimePointsList = data.SafeBind("PvT_UpperMaskTimePointsList", typeof(IListParameter)) as IListParameter;
        }

        /// <summary>
        /// Only the element count is read. Three time points give 3 and an empty list gives 0.
        /// CustomMaskAmpListDepInfoBase.Adjust pads or truncates the upper amplitude lists to match
        /// this count.
        /// </summary>
        public override void Adjust()
        {
            var curArray = m_UpperMaskTimePointsList.Value;

            m_UpperMaskPoints.Value = curArray.Length;
        }
    }
}
