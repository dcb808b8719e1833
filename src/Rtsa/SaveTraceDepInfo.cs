/*
 * Keeps the save trace parameter equal to the selected trace, copying it in Adjust after
 * SelectedTraceDepInfo, its only superior.
 */
using System;

using Common.DR;

using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the save trace dependency.
    /// </summary>
    public class SaveTraceDepInfo : DataObjDepInfo
    {
        private IIntParameter _traceSave;
        private IIntParameter _selectedTrace;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data"></param>
        public SaveTraceDepInfo(IDataDictionary data)
            : base(data["RtsaSaveTrace"] as IParameter, data, m_superiors)
        {
            _selectedTrace = data.SafeGet<IIntParameter>("SelectedTrace");

            _traceSave = _externalObj as IIntParameter;
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // RecallTraceDepInfo lists this class as its superior and copies this value on, so a
            // new selection passes to save and then to recall.
            _traceSave.Value = _selectedTrace.Value;
        }

        private static Type[] m_superiors = {typeof(SelectedTraceDepInfo)};
    }
}
