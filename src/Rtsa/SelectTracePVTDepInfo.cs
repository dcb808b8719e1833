/*
 * Syncs the PVT selected trace with the general selected trace in both directions. A direct edit
 * of the PVT trace, handled in FirstChange, is converted back into the general selection. A change
 * coming from SelectedTraceDepInfo, handled in Adjust, is converted into a PVT trace, but only
 * when the PVT view is active and the selection is above the PVT start index.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine.Wpf;

using Common.DR;
using Agilent.SAPhysics.RealTimeSA;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the selected PVT trace dependency.
    /// </summary>
    public class SelectTracePVTDepInfo : DataObjDepInfo
    {
        private IIntParameter m_SelectTracePVT;
        private IIntParameter m_selectTrace;
        private IEnumParameter m_viewMenu;
        private static string[] m_superiors = {"RtsaViewTypeDepInfo",
                                                  "SelectedTraceDepInfo"};
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public SelectTracePVTDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IParameter>("SelectedTracePVT"), data, m_superiors, "SelectTracePVTDepInfo")
        {
            m_SelectTracePVT = _externalObj as IIntParameter;

            m_selectTrace = _data.SafeGet<IIntParameter>("SelectedTrace");
            m_viewMenu = _data.SafeGet<IEnumParameter>("RtsaViewMenu");
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // RtsaCommon works the conversion out from the data dictionary, not from the value
            // passed in here.
            m_selectTrace.Value = RtsaCommon.ConvertCurPvtTraceToSelectTrace(_data); 

        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator there is no source change to sync from, so nothing is copied.
            if (Instigator == null)
                return;

            string instigator = Instigator.Name;
            if (instigator == "SelectedTraceDepInfo")
            {
                // A selection at or below the start index, or any selection outside the PVT view,
                // leaves the PVT trace unchanged.
                if (RtsaCommon.IsPvtView(_data ) && m_selectTrace.Value > RtsaCommon.GetPvtStartIndex())
                {
                    m_SelectTracePVT.Value = RtsaCommon.ConvertSelectedTraceToPvtTrace(_data); 
                }
            }
        }

    }
}
