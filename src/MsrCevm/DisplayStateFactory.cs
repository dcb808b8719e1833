/*
 * Builds the display-side parameters for the CEVM measurement: a carrier index, one hidden boolean
 * selection list for each radio format and link direction, and a progress percentage. The
 * constructor creates each parameter and stores it in a private field. Every parameter except the
 * progress value is then passed to SetScpiCommand with a command path built from the shared
 * ':DISPlay:CEVM' prefix. All eleven selection lists come from one static helper, start with every
 * entry true, and share one BooleanParameter instance as their element type.
 */
namespace BriroDor.Measurements.MsrCevm
{
    using BriroDor.Application;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using System;
    using ListParameter = Keysight.SA.Data.ListParameter;

    #region DisplayStateFactory class
    /// <summary>
    /// Parameters are created once in the constructor and then only held in private fields. The
    /// empty DesignerCategory attribute keeps Visual Studio from opening the class in a component
    /// designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        #region Private Fields
        #region Scalers
        /// <summary>
        /// Carrier index accepts values from 1 to 100, defaults to 1 and is saved and recalled with
        /// the measurement.
        /// </summary>
        private IIntParameter _resultMetricsCarrierIndex;
        #endregion
        #region Views
        /// <summary>
        /// Each list below holds one boolean per entry. The length passed at creation sets both the
        /// default list length and MaxLength.
        /// </summary>
        private IListParameter _gsmDisplayResultSelectionList;
        private IListParameter _wcdmaDlDisplayResultSelectionList;
        private IListParameter _wcdmaUlDisplayResultSelectionList;
        private IListParameter _lteFddDlDisplayResultSelectionList;
        private IListParameter _lteFddUlDisplayResultSelectionList;
        private IListParameter _cdma2kDisplayResultSelectionList;
        private IListParameter _evdoFwdDisplayResultSelectionList;
        private IListParameter _evdoRevDisplayResultSelectionList;
        private IListParameter _lteTddDlDisplayResultSelectionList;
        private IListParameter _lteTddUlDisplayResultSelectionList;
        private IListParameter _tdscdmaDisplayResultSelectionList;
        /// <summary>
        /// Progress value with a fixed range of 0 to 100. It gets no command binding in this class
        /// and is excluded from save and recall.
        /// </summary>
        private IDoubleParameter _progressPercentage;
        #endregion
        #endregion
        #region Contructor
        public DisplayStateFactory()
            : base("DisplayStateFactory")
        {
            // Shared prefix for every binding below. For example, the GSM list gets
            // ':DISPlay:CEVM:GSM:RESult'. In SCPI notation a bracketed node such as '[:BTS]' is
            // optional, so ':DISPlay:CEVM:WCDMa:RESult' names the same command as the full
            // downlink path.
            string key = ":DISPlay:CEVM";
            this._resultMetricsCarrierIndex =
                new IntParameter
                {
                    Key = "ResultMetricsCarrierIndex",
                    DefaultValue = 1,
                    DisplayName = "Carrier Index",
                    MinValue = 1,
                    MaxValue = 100,
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
                };

            // The carrier index path runs through ':VIEW1:RMCindex', while the selection lists use
            // per-format ':RESult' paths.
            this.SetScpiCommand(
                this._resultMetricsCarrierIndex,
                key + ":VIEW1:RMCindex");


            // This one element descriptor is reused for all eleven lists, so changing it here
            // changes the element type of every list.
            IBooleanParameter elementParameter = new BooleanParameter();

            this._gsmDisplayResultSelectionList = DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "GsmDisplayResultSelectionList", 21, elementParameter);

            this.SetScpiCommand(
                this._gsmDisplayResultSelectionList,
                key + ":GSM:RESult");

            // Keys are used as written and do not always follow the field name. For example, the
            // downlink field's key is 'WcdmaDisplayResultSelectionList' and the LTE downlink keys
            // end in a lowercase 'list'.
            this._wcdmaDlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "WcdmaDisplayResultSelectionList", 22, elementParameter);

            this.SetScpiCommand(
                this._wcdmaDlDisplayResultSelectionList,
                key + ":WCDMa:RESult[:BTS]");

            this._wcdmaUlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "WcdmaUlDisplayResultSelectionList", 24, elementParameter);

            this.SetScpiCommand(
                this._wcdmaUlDisplayResultSelectionList,
                key + ":WCDMa:RESult:MS");

            this._lteFddDlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "LteFddDisplayResultSelectionlist", 31, elementParameter);

            this.SetScpiCommand(
                this._lteFddDlDisplayResultSelectionList,
                key + ":LTEFdd[:DLINk]:RESult");

            this._lteFddUlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "LteFddUlDisplayResultSelectionList", 32, elementParameter);

            this.SetScpiCommand(
                this._lteFddUlDisplayResultSelectionList,
                key + ":LTEFdd:ULINk:RESult");

            this._cdma2kDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "Cdma2kDisplayResultSelectionList", 11, elementParameter);

            this.SetScpiCommand(
                this._cdma2kDisplayResultSelectionList,
                key + ":CDMA:RESult");

            // The Evdo forward list is the longest here. Its default is 59 true values and its
            // MaxLength is 59.
            this._evdoFwdDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "EvdoFwdDisplayResultSelectionList", 59, elementParameter);

            this.SetScpiCommand(
                this._evdoFwdDisplayResultSelectionList,
                key + ":EVDO[:BTS]:RESult");

            this._evdoRevDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "EvdoRevDisplayResultSelectionList", 22, elementParameter);

            this.SetScpiCommand(
                this._evdoRevDisplayResultSelectionList,
                key + ":EVDO:MS:RESult");

            this._lteTddDlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "LteTddDisplayResultSelectionlist", 31, elementParameter);

            this.SetScpiCommand(
                this._lteTddDlDisplayResultSelectionList,
                key + ":LTETdd[:DLINk]:RESult");

            this._lteTddUlDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "LteTddUlDisplayResultSelectionList", 32, elementParameter);

            this.SetScpiCommand(
                this._lteTddUlDisplayResultSelectionList,
                key + ":LTETdd:ULINk:RESult");

            this._tdscdmaDisplayResultSelectionList =
                DisplayStateFactory.CreateDisplayResultSelectionListParameter(
                "TdscdmaDisplayResultSelectionList", 34, elementParameter);

            this.SetScpiCommand(
                this._tdscdmaDisplayResultSelectionList,
                key + ":TDSCdma:RESult");

            // No DefaultValue is set. The composite format {0:F0} rounds to a whole number, so
            // 42.7 renders as '43' before the '%' suffix is added.
            this._progressPercentage =
                new DoubleParameter
                {
                    Key = "ProgressPercentage",
                    MinValue = 0.0,
                    MaxValue = 100.0,
                    FormatString = "{0:F0}",
                    FormattedValueSuffix = "%",
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
                };

        }
        #endregion
        #region Private/Internal Methods
        /// <summary>
        /// Shared builder for all eleven display lists. Only the key and the length differ between
        /// calls.
        /// </summary>
        private static IListParameter CreateDisplayResultSelectionListParameter(
            string key, int length, IBooleanParameter elementParameter)
        {
            // A length of 21 yields a ListValue over 21 true values, so every entry starts
            // selected.
            ListValue defaultParameterValue =
                new ListValue(
                    MsrCevmMeasurement.CreateArray<bool>(length, true));

            // Value starts from the same ListValue as DefaultValue. CustomerVisible is false here,
            // a setting the sense-side lists do not make.
            ListParameter selectionList = new ListParameter
            {
                Key = key,
                ElementType = elementParameter,
                MaxLength = length,
                DefaultValue = defaultParameterValue,
                Value = defaultParameterValue,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement,
                CustomerVisible = false
            };
            return selectionList;
        }
        #endregion
    }
    #endregion
}
