/*
 * Mirrors HighPassFilterMode into the final high-pass filter mode: on first change, FirstChange
 * copies the boolean value of the base's external object. It has no superiors, and the cast
 * requires that object's value to be a bool.
 */
using System;
using IO = BriroDor.InstInterfaces;
using C = Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
	public class HighPassFilterModeDepInfo : C.DataObjDepInfo
	{
        private IBooleanParameter m_finalHighPassFilterMode;

		#region Constructors
        public HighPassFilterModeDepInfo(IO.IDataDictionary info)
			: base(info["HighPassFilterMode"], info, new Type[] { })		
		{
            m_finalHighPassFilterMode = info.SafeGet<IBooleanParameter>(NameStrings.FinalHighPassFilterMode);
		}
		#endregion

        #region DataObjDepInfo Override
        public override void FirstChange()
        {
            m_finalHighPassFilterMode.Value = (bool)((IDataObject)_externalObj).Value;
        }
        #endregion
    }
}
