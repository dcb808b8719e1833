/*
 * Keeps the recall trace parameter equal to the save trace parameter, copying it in Adjust after
 * the save-trace dependency listed as its only superior.
 */
using System;

using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the recall trace dependency.
    /// </summary>
    public class RecallTraceDepInfo : DataObjDepInfo
    {
        private IIntParameter _traceSave;
        private IIntParameter _traceRecall;
        private int _numOfTraces;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data"></param>
        public RecallTraceDepInfo(IDataDictionary data)
            : base(data["RtsaRecallTrace"] as IParameter, data, m_superiors)
        {
           
            _traceRecall = _externalObj as IIntParameter;
            _traceSave = data["RtsaSaveTrace"] as IIntParameter;

            // Trace count used to spot the one save value that must not be copied.
            _numOfTraces = (int)data["NUM_TRACES"];

        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // A save value one past the trace count is skipped, so recall keeps its earlier value;
            // e.g. with NUM_TRACES 6, a save value of 7 leaves recall unchanged, while 3 sets
            // recall to 3.
            if (_traceSave.Value == _numOfTraces + 1)
            {
                return;
            }
            _traceRecall.Value = _traceSave.Value;
            
        }

        private static Type[] m_superiors = {typeof(SaveTraceDepInfo)};
    }
}
