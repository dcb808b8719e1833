/*
 * Syncs the RTS selected trace with the general selected trace in both directions. A direct edit,
 * handled in FirstChange, is copied into the general selection as it is. A change coming from
 * SelectedTraceDepInfo, handled in Adjust, is copied back, but only outside the PVT view. The PVT
 * view is left to SelectTracePVTDepInfo.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine.Wpf;

using Common.DR;
using Agilent.SAPhysics.RealTimeSA;

namespace BriroDor.Measurements.Rtsa
{
        /// <summary>
    /// This class control the selected RTS trace dependency.
    /// </summary>
    public class SelectTraceRTSDepInfo : DataObjDepInfo
    {
        private IIntParameter m_SelectTraceRTS;
        private IIntParameter m_selectTrace;
        private IEnumParameter m_viewMenu;
        private static string[] m_superiors = {"RtsaViewTypeDepInfo",
                                                  "SelectedTraceDepInfo"};
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public SelectTraceRTSDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IParameter>("SelectedTraceRTS"), data, m_superiors, "SelectTraceRTSDepInfo")
        {
            m_SelectTraceRTS = _externalObj as IIntParameter;

            m_selectTrace = _data.SafeGet<IIntParameter>("SelectedTrace");
            m_viewMenu = _data.SafeGet<IEnumParameter>("RtsaViewMenu");
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Copied without conversion, unlike the PVT class, which goes through RtsaCommon.
            m_selectTrace.Value = m_SelectTraceRTS.Value;

        }

        /// <summary>
        /// Virtual method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator there is no source change to sync from.
            if (Instigator == null)
                return; 

            string instigator = Instigator.Name;
            if (instigator == "SelectedTraceDepInfo" )
            {
               // In the PVT view the RTS trace keeps its value, so its selection is still there on
               // return to another view.
               if (!RtsaCommon.IsPvtView(_data))
               {
                     m_SelectTraceRTS.Value = m_selectTrace.Value;

               }
            }  
        }
       
    }
}
