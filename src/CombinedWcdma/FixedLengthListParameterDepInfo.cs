/*
 * Keeps a list parameter from shrinking: when a new value is shorter than the previous one, the
 * lost tail is restored from the previous value. FirstChange and Adjust both run the same check.
 */
using System;
using Keysight.SA.Data;
using IListParameter = Keysight.SA.Data.IListParameter;
using IParameter = Keysight.SA.Data.IParameter;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    public class FixedLengthListParameterDepInfo : DataObjDepInfo
    {
        public FixedLengthListParameterDepInfo(IListParameter listParameter) : base(listParameter) { }
        public FixedLengthListParameterDepInfo(IListParameter listParameter, IDataDictionary data, Type[] superiors) : base(listParameter, data, superiors) { }

        public override void FirstChange()
        {
            AdjustLength();
        }

        public override void Adjust()
        {
            AdjustLength();
        }

        private void AdjustLength()
        {
            IListParameter param = _externalObj as IListParameter;
            
            // Without a previous value there is nothing to restore from.
            if (param.PreviousValue == null) { return; }

            int cur_length = param.Value.Length;
            int prv_length = param.PreviousValue.Length;
            // Only shorter lists are padded. For example, previous [a, b, c, d] and new [x, y]
            // give [x, y, c, d], while equal or longer lists are left alone.
            if (cur_length < prv_length)
            {
                Array tempArray = param.PreviousValue.ToArray();
                for (int i = 0; i < cur_length; i++) { tempArray.SetValue(param.Value[i], i); }
                param.Value = new ListValue(tempArray);
            }
        }
    }
}
