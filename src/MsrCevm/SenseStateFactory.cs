/*
 * Creates the CEVM sense settings. For each radio format these are an averaging count, an
 * averaging on/off state and result selection lists per link direction. It also creates four
 * set-all switches for the LTE FDD and TDD links, the spectrum order, the internal preamp state
 * and band, and an RF bandwidth centre frequency. The constructor builds each parameter through
 * small static helpers or inline initializers. It binds most of them with SetScpiCommand to paths
 * under '[:SENSe]:CEVM'. The two preamp bindings are made only when
 * IoUtils.InternalPreampAvailable is true, and the centre frequency gets no binding. Averaging,
 * selection, spectrum and preamp settings are saved with the measurement; the set-all switches and
 * the centre frequency are not.
 */
namespace BriroDor.Measurements.MsrCevm
{
    using System.Text;
    using BriroDor.Application;
    using BriroDor.Common;
    using BriroDor.Measurements.Msr;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using ListParameter = Keysight.SA.Data.ListParameter;

    /// <summary>
    /// Mirrors the display factory's eleven selection lists with the same lengths. Here they use
    /// the sense prefix and leave CustomerVisible unset.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase
    {
        #region Fields
        #region Sense Averaging Settings
        //Number
        private IIntParameter _gsmAverageNumber;
        /// <summary>
        /// Each count accepts 1 to 10000 and is saved and recalled with the measurement. Seven
        /// formats each get one count.
        /// </summary>
        private IIntParameter _wcdmaAverageNumber;
        private IIntParameter _lteFddAverageNumber;
        private IIntParameter _cdma2kAverageNumber;
        private IIntParameter _evdoAverageNumber;
        private IIntParameter _lteTddAverageNumber;
        private IIntParameter _tdscdmaAverageNumber;

        //State
        private IBooleanParameter _gsmAverageState;
        /// <summary>
        /// One on/off switch per format, matching the counts above. Every switch defaults to false.
        /// </summary>
        private IBooleanParameter _wcdmaAverageState;
        private IBooleanParameter _lteFddAverageState;
        private IBooleanParameter _cdma2kAverageState;
        private IBooleanParameter _evdoAverageState;
        private IBooleanParameter _lteTddAverageState;
        private IBooleanParameter _tdscdmaAverageState;

        /// <summary>
        /// Each list has the same length as its display counterpart and starts with every entry
        /// true.
        /// </summary>
        private IListParameter _gsmResultSelectionList;
        private IListParameter _wcdmaDlResultSelectionList;
        private IListParameter _wcdmaUlResultSelectionList;
        private IListParameter _lteFddDlResultSelectionList;
        private IListParameter _lteFddUlResultSelectionList;
        private IListParameter _cdma2kResultSelectionList;
        private IListParameter _evdoFwdResultSelectionList;
        private IListParameter _evdoRevResultSelectionList;
        private IListParameter _lteTddDlResultSelectionList;
        private IListParameter _lteTddUlResultSelectionList;
        private IListParameter _tdscdmaResultSelectionList;

        /// <summary>
        /// Only the four LTE lists have a set-all switch; the other formats have none.
        /// </summary>
        private IBooleanParameter _lteFddDlSetAllResults;
        private IBooleanParameter _lteFddUlSetAllResults;
        private IBooleanParameter _lteTddDlSetAllResults;
        private IBooleanParameter _lteTddUlSetAllResults;

        /// <summary>
        /// Spectrum order. It starts at Normal and is saved with the measurement.
        /// </summary>
        private IEnumParameter _spectrum;

        /// <summary>
        /// The state and band parameters are always created, so these fields are never null. Only
        /// their command bindings depend on IoUtils.InternalPreampAvailable.
        /// </summary>
        private IBooleanParameter _internalPreamp;
        private IEnumParameter _internalPreampBand;
        /// <summary>
        /// RF bandwidth centre frequency. It gets no default, no command binding and no save or
        /// recall in this class.
        /// </summary>
        private IFrequencyParameter _rfbwCenter;
        #endregion
        #endregion
        #region Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SenseStateFactory"/> class.
        /// </summary>
        public SenseStateFactory()
            : base("SenseStateFactory")
        {
            // In SCPI notation the brackets mark an optional node. So
            // '[:SENSe]:CEVM:GSM:AVERage:COUNt' also matches ':CEVM:GSM:AVERage:COUNt' without the
            // SENSe node.
            string key = "[:SENSe]:CEVM";

            #region Sense Averaging Settings
            #region Number
            // The helper builds each count's display name from the radio format passed in, so one
            // helper serves all seven formats.
            this._gsmAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "GsmAverageNumber", MsrRadioFormat.GSM);
            this.SetScpiCommand(
                this._gsmAverageNumber,
                key + ":GSM:AVERage:COUNt");

            this._wcdmaAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "WcdmaAverageNumber", MsrRadioFormat.WCDMA);
            this.SetScpiCommand(
                this._wcdmaAverageNumber,
                key + ":WCDMa:AVERage:COUNt");

            // The LteFdd, LteTdd and Tdscdma count keys end in 'Count', while the others end in
            // 'Number'. Keys are used exactly as written.
            this._lteFddAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "LteFddAverageCount", MsrRadioFormat.LteFdd);
            this.SetScpiCommand(
                this._lteFddAverageNumber,
                key + ":LTEFdd:AVERage:COUNt");

            this._cdma2kAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "Cdma2kAverageNumber", MsrRadioFormat.Cdma2k);
            this.SetScpiCommand(
                this._cdma2kAverageNumber,
                key + ":CDMA:AVERage:COUNt");

            this._evdoAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "EvdoAverageNumber", MsrRadioFormat.Evdo);
            this.SetScpiCommand(
                this._evdoAverageNumber,
                key + ":EVDO:AVERage:COUNt");

            this._lteTddAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "LteTddAverageCount", MsrRadioFormat.LteTdd);
            this.SetScpiCommand(
                this._lteTddAverageNumber,
                key + ":LTETdd:AVERage:COUNt");

            this._tdscdmaAverageNumber =
                SenseStateFactory.CreateAverageNumberParameter(
                "TdscdmaAverageCount", MsrRadioFormat.TDSCDMA);
            this.SetScpiCommand(
                this._tdscdmaAverageNumber,
                key + ":TDSCdma:AVERage:COUNt");
            #endregion

            #region State
            // Every state comes from the same helper and differs only by key, so averaging is off
            // for every format until set.
            this._gsmAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "GsmAverageState");
            this.SetScpiCommand(
                this._gsmAverageState,
                key + ":GSM:AVERage[:STATe]");

            this._wcdmaAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "WcdmaAverageState");
            this.SetScpiCommand(
                this._wcdmaAverageState,
                key + ":WCDMa:AVERage[:STATe]");

            this._lteFddAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "LteFddAverageState");
            this.SetScpiCommand(
                this._lteFddAverageState,
                key + ":LTEFdd:AVERage[:STATe]");

            this._cdma2kAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "Cdma2kAverageState");
            this.SetScpiCommand(
                this._cdma2kAverageState,
                key + ":CDMA:AVERage[:STATe]");

            this._evdoAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "EvdoAverageState");
            this.SetScpiCommand(
                this._evdoAverageState,
                key + ":EVDO:AVERage[:STATe]");

            this._lteTddAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "LteTddAverageState");
            this.SetScpiCommand(
                this._lteTddAverageState,
                key + ":LTETdd:AVERage[:STATe]");

            this._tdscdmaAverageState =
                SenseStateFactory.CreateAverageStateParameter(
                "TdscdmaAverageState");
            this.SetScpiCommand(
                this._tdscdmaAverageState,
                key + ":TDSCdma:AVERage[:STATe]");
            #endregion
            #endregion

            // One BooleanParameter instance is the element type of all eleven lists.
            IBooleanParameter elementParameter = new BooleanParameter();

            this._gsmResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "GsmResultSelectionList", 21, elementParameter);
            this.SetScpiCommand(
                this._gsmResultSelectionList,
                key + ":GSM:RESult");

            // The WCDMA lists build their all-true defaults explicitly and call the bool[]
            // overload. The result is the same as the length overload gives for 22 and 24.
            bool[] wcdmaDefaultList = MsrCevmMeasurement.CreateArray<bool>(22, true);
            this._wcdmaDlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "WcdmaResultSelectionList", wcdmaDefaultList, elementParameter);
            this.SetScpiCommand(
                this._wcdmaDlResultSelectionList,
                key + ":WCDMa:RESult[:BTS]");

            bool[] wcdmaUlDefaultList = MsrCevmMeasurement.CreateArray<bool>(24, true);
            this._wcdmaUlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "WcdmaUlResultSelectionList", wcdmaUlDefaultList, elementParameter);
            this.SetScpiCommand(
                this._wcdmaUlResultSelectionList,
                key + ":WCDMa:RESult:MS");

            // The remaining lists use the length overload. For example, 31 gives an LTE FDD
            // downlink list of 31 true entries with MaxLength 31.
            this._lteFddDlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "LteFddResultSelectionList", 31, elementParameter);
            this.SetScpiCommand(
                this._lteFddDlResultSelectionList,
                key + ":LTEFdd[:DLINk]:RESult");

            this._lteFddUlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "LteFddUlResultSelectionList", 32, elementParameter);
            this.SetScpiCommand(
                this._lteFddUlResultSelectionList,
                key + ":LTEFdd:ULINk:RESult");

            this._cdma2kResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "Cdma2kResultSelectionList", 11, elementParameter);
            this.SetScpiCommand(
                this._cdma2kResultSelectionList,
                key + ":CDMA:RESult");

            this._evdoFwdResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "EvdoFwdResultSelectionList", 59, elementParameter);
            this.SetScpiCommand(
                this._evdoFwdResultSelectionList,
                key + ":EVDO[:BTS]:RESult");

            this._evdoRevResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "EvdoRevResultSelectionList", 22, elementParameter);
            this.SetScpiCommand(
                this._evdoRevResultSelectionList,
                key + ":EVDO:MS:RESult");

            this._lteTddDlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "LteTddDlResultSelectionList", 31, elementParameter);
            this.SetScpiCommand(
                this._lteTddDlResultSelectionList,
                key + ":LTETdd[:DLINk]:RESult");

            this._lteTddUlResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "LteTddUlResultSelectionList", 32, elementParameter);
            this.SetScpiCommand(
                this._lteTddUlResultSelectionList,
                key + ":LTETdd:ULINk:RESult");

            this._tdscdmaResultSelectionList =
                SenseStateFactory.CreateResultSelectionListParameter(
                "TdscdmaResultSelectionList", 34, elementParameter);
            this.SetScpiCommand(
                this._tdscdmaResultSelectionList,
                key + ":TDSCdma:RESult");

            // Set-all switches get no DefaultValue and are not saved. Each binding calls the
            // four-argument SetScpiCommand overload with true and false, unlike every other
            // binding here.
            this._lteFddDlSetAllResults =
                new BooleanParameter
                {
                    Key = "LteFddDlSetAllResults",
                    DisplayName = "Set All Dl Results",
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
                };

            // The ':ALL' node hangs off the same downlink path as the list, with '[:DLINk]'
            // optional.
            this.SetScpiCommand(
                this._lteFddDlSetAllResults,
                key + ":LTEFdd[:DLINk]:RESult:ALL",
                true, false);



            this._lteFddUlSetAllResults =
                new BooleanParameter
                {
                    Key = "LteFddUlSetAllResults",
                    DisplayName = "Set All Ul Results",
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
                };

            this.SetScpiCommand(
                this._lteFddUlSetAllResults,
                key + ":LTEFdd:ULINk:RESult:ALL",
                true, false);

            // The TDD pair repeats the FDD pair exactly, apart from the keys and the LTETdd
            // command node.
            this._lteTddDlSetAllResults =
                new BooleanParameter
                {
                    Key = "LteTddDlSetAllResults",
                    DisplayName = "Set All Dl Results",
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
                };

            this.SetScpiCommand(
                this._lteTddDlSetAllResults,
                key + ":LTETdd[:DLINk]:RESult:ALL",
                true, false);

            this._lteTddUlSetAllResults =
                new BooleanParameter
                {
                    Key = "LteTddUlSetAllResults",
                    DisplayName = "Set All Ul Results",
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
                };

            this.SetScpiCommand(
                this._lteTddUlSetAllResults,
                key + ":LTETdd:ULINk:RESult:ALL",
                true, false);


            // The enum parameter's constructor takes true. Both the value and the default start at
            // Normal.
            this._spectrum =
                new EnumParameter<SpectrumOrderType>(true)
                {
                    Key = "Spectrum",
                    DefaultValue = SpectrumOrderType.Normal,
                    Value = SpectrumOrderType.Normal,
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
                };
            // The resulting path is '[:SENSe]:CEVM:SPECtrum'.
            this.SetScpiCommand(this._spectrum, key + ":SPECtrum");

            // The disabled message comes from the common resource catalogue. The value and the
            // default both start false.
            this._internalPreamp =
                new BooleanParameter
                {
                    Key = "Internal Preamp",
                    DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.IntPreampNotAvailableMessage),
                    DefaultValue = false,
                    Value = false,
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
                };
            // When the preamp is unavailable the parameter still exists and is still saved, but it
            // gets no command path.
            if (IoUtils.InternalPreampAvailable)
            {
                // The path comes from a shared ScpiStrings constant rather than the CEVM prefix.
                this.SetScpiCommand(this._internalPreamp, ScpiStrings.SensPowRfGainStat);
            }


            // The band starts at High. Like the state, it is bound only when the preamp is
            // available.
            this._internalPreampBand =
                new EnumParameter<PreampBand>(true)
                {
                    Key = "Internal Preamp Band",
                    DefaultValue = PreampBand.High,
                    Value = PreampBand.High,
                    SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
                };
            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(this._internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }


            this._rfbwCenter = new FrequencyParameter
            {
                Key = "MsrRFBWCenterFrequency",
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.None
            };
        }
        #endregion
        #region Private Methods
        // "Avg/Hold Number" default value is 10
        private static IIntParameter CreateAverageNumberParameter(
            string key, MsrRadioFormat radioFormat)
        {
            // The display name is the format's GUI name from EnumUtils, a space, then 'Avg/Hold
            // Number'.
            StringBuilder displayNameBuilder = new StringBuilder();
            displayNameBuilder.Append(
                EnumUtils.GetGuiName(radioFormat)
            );
            displayNameBuilder.Append(" ");
            displayNameBuilder.Append(
                "Avg/Hold Number"
            );

            // The range of 1 to 10000 is the same for every format. A count is saved and recalled
            // with the measurement.
            IntParameter param = new IntParameter
            {
                Key = key,
                DefaultValue = 10,
                DisplayName = displayNameBuilder.ToString(),
                MinValue = 1,
                MaxValue = 10000,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
            };
            return param;
        }

        /// <summary>
        /// Only the key varies between calls. Each state starts false and is saved and recalled
        /// with the measurement.
        /// </summary>
        private static IBooleanParameter CreateAverageStateParameter(string key)
        {
            BooleanParameter param = new BooleanParameter
            {
                Key = key,
                DefaultValue = false,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
            };

            return param;
        }

        /// <summary>
        /// Length overload that builds an all-true array of the given length and passes it on. For
        /// example, 34 gives 34 true entries and MaxLength 34.
        /// </summary>
        private static IListParameter CreateResultSelectionListParameter(
            string key, int length,
            IBooleanParameter elementParameter)
        {
            return CreateResultSelectionListParameter(key, MsrCevmMeasurement.CreateArray<bool>(length, true), elementParameter);
        }

        /// <summary>
        /// MaxLength is fixed to the length of defaultList, so the list cannot grow past its
        /// default. An empty array gives a maximum length of 0.
        /// </summary>
        private static IListParameter CreateResultSelectionListParameter(
            string key, bool[] defaultList,
            IBooleanParameter elementParameter)
        {
            // Value and DefaultValue below both start from this one ListValue wrapping
            // defaultList.
            ListValue defaultParameterValue =
                new ListValue(defaultList);

            ListParameter selectionList = new ListParameter
            {
                Key = key,
                ElementType = elementParameter,
                MaxLength = defaultList.Length,
                DefaultValue = defaultParameterValue,
                Value = defaultParameterValue,
                SaveRecallType = Agilent.SAPhysics.Interfaces17.RecallType.Measurement
            };
            return selectionList;
        }
        #endregion
    }
}
