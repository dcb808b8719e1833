using System;
using Common.DR;
using BriroDor.Measurements.Msr;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MsrCevm
{
    #region ResultDisplayDepInfo
    /// <summary>
    /// Sets a boolean display flag to true only when the carrier chosen for result metrics has the
    /// radio format given here.
    /// </summary>
    class ResultDisplayDepInfo : DataObjDepInfo
    {
        MsrRadioFormat _radioFormat;

        public ResultDisplayDepInfo(IDataDictionary data, string key, MsrRadioFormat radioFormat)
            : base(data.SafeGet<IBooleanParameter>(key), data, new string[] { "CarrierRadioFormat", "ResultMetricsCarrierIndex" }, key)
        {
            _radioFormat = radioFormat;
        }

        public override void Adjust()
        {
            IEnumParameterArray carrierRadioFormatArray = _data.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            IIntParameter currentCarrier = _data.SafeGet<IIntParameter>("ResultMetricsCarrierIndex");

            // ResultMetricsCarrierIndex is one-based, hence the minus one. A value of 0 or one
            // above the array size would index outside the array.
            _externalObj.Value = ((MsrRadioFormat)carrierRadioFormatArray[currentCarrier.Value - 1].Value == _radioFormat);
        }
    }
    #endregion

    #region ResultMetricsCarrierIndexDepInfo
    class ResultMetricsCarrierIndexDepInfo : DataObjDepInfo
    {
        SAMManager _samManager;

        public ResultMetricsCarrierIndexDepInfo(IDataDictionary data, SAMManager samManager)
            : base(data.SafeGet<IIntParameter>("ResultMetricsCarrierIndex"), data, null, "ResultMetricsCarrierIndex")
        {
            _samManager = samManager;
        }

        /// <summary>
        /// Any change of the chosen carrier marks the results as updated so that the display
        /// refreshes.
        /// </summary>
        public override void FirstChange()
        {
            _samManager.ResultsUpdated = true;
        }
    }
    #endregion

    #region ResultSelectionListDepInfo
    /// <summary>
    /// This functionality has been moved out from PR_SetResultSelectionList and PR_ResultSelectionList_CHANGED as methods
    /// of class MsrCevm. Note that those two methods are called before the measurement tries to process results, instead of
    /// in the message loop.
    /// </summary>
    public class ResultSelectionListDepInfo : DataObjDepInfo
    {
        public ResultSelectionListDepInfo(IDataDictionary data, string key)
            : base(data.SafeGet<IListParameter>(key), data, null, key)
        {
        }

        public override void FirstChange()
        {
            AdjustListLength();
        }

        public override void Adjust()
        {
            //When preselect, optimize, or preset are called, the parameter must be triggered
            //but FirstChange is not called. In that case, Adjust will be called, so we also
            //need to perform the update.
            AdjustListLength();
        }

        /// <summary>
        /// Grows the list back to its previous length when the new value is shorter. The new values
        /// fill the leading positions and the tail keeps its previous values. A list that is equal
        /// in length or longer is left unchanged.
        /// </summary>
        private void AdjustListLength()
        {
            IListParameter listParameter = _externalObj as IListParameter;

            //Returns if there is no previous value
            if (listParameter.PreviousValue == null)
                return;
            int currentArrayLength = listParameter.Value.Length;
            int newArrayLength = listParameter.PreviousValue.Length;

            if (currentArrayLength < newArrayLength) // adjust array size up
            {
                Array ret = listParameter.PreviousValue.ToArray();

                // move current value to new array
                for (int i = 0; i < currentArrayLength; ++i)
                {
                    ret.SetValue(listParameter.Value[i], i);
                }

                // store new array
                listParameter.Value = new ListValue(ret);
            }
        }
    }
    #endregion

    #region SetAllListParameterDepInfo
    public class SetAllListParameterDepInfo : DataObjDepInfo
    {
        IListParameter _refListParameter;

        /// <summary>
        /// Touch events are connected so that setting the same value again still copies it to every
        /// list element.
        /// </summary>
        public SetAllListParameterDepInfo(IDataDictionary dic, string key, string refListParameterName)
            : base(dic.SafeGet<IBooleanParameter>(key), dic, null, key)
        {
            ConnectDataTouchedEvent();

            _refListParameter = _data.SafeGet<IListParameter>(refListParameterName);
        }

        /// <summary>
        /// Sets every element of the referenced list to this flag's value while keeping the list
        /// length.
        /// </summary>
        public override void FirstChange()
        {
            bool setVal = ((IBooleanParameter)_externalObj).Value;

            Array list = _refListParameter.Value.ToArray();
            for (int i = 0; i < list.Length; ++i)
            {
                list.SetValue(setVal, i);
            }

            _refListParameter.Value = new ListValue(list);
        }
    }
    #endregion
}
