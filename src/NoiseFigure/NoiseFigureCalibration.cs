#region Using directives

using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.Names;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Calibration (aka User Cal) object holds adds info regarding calibration
    /// (calibration data, calibration status, etc.)
    /// </summary>
    public class NoiseFigureCalibration : INoiseFigureCalProfile
    {
        #region Fields

        /// <summary>
        /// Measurement that owns this calibration; used to restart or trigger it and to reach its
        /// ENR data.
        /// </summary>
        private NoiseFigureMeasurement _meas;
        private IDataDictionary _data;
        private NoiseFigureMac _mac;
        /// <summary>
        /// Replaced wholesale by NewCalData, DeleteUserCal and profile loads, so callers must not
        /// hold on to an old collection.
        /// </summary>
        private CalCollection _calData;
        private IMessageService _messageService;
        private bool _preselHwExist;

        private IListParameter _measFrequencyList;
        private IListParameter _ifFreqList;
        private IBooleanParameter _systDownconv;
        private IEnumParameter _systDownconvSideband;
        private IEnumParameter _systLOMode;
        private IBooleanParameter _autoRbw;
        private IFrequencyParameter _rbw;
        private IBooleanParameter _intPreampOnOff;
        private IDoubleParameter _mechAtten;

        private IDoubleParameter _maxCalAtten;
        private IDoubleParameter _minCalAtten;
        private IIntParameter _attenStepSize;
        private IOnOffParameter _applyCal;
        private IEnumParameter _calType;
        private IBooleanParameter _calPending;
        /// <summary>
        /// Plain field rather than a parameter: written by CheckCalStatus, SetCalDataToMac,
        /// OnCalDataRecalled and DeleteUserCal.
        /// </summary>
        private bool _userCalValid;
        private IEnumParameter _calStatus;
        private IBooleanParameter _calDataInterpolated;

        private NoiseFigureDutProfileManager _dutProfileMgr;
        /// <summary>
        /// Stays null when the data dictionary has no profile-select parameter;
        /// CalibrateProfilesTask then cannot run.
        /// </summary>
        private IIntParameter _selectProfile;
        /// <summary>
        /// Stays null when the dictionary has no profile-cal parameter, so CalibrateProfilesTask is
        /// only usable where profiles exist.
        /// </summary>
        private IBooleanParameterArray _profileCalArray;

        #endregion

        #region Properties

        /// <summary>
        /// DUT profile manager object
        /// </summary>
        public NoiseFigureDutProfileManager DutProfileManager
        {
            get
            {
                return _dutProfileMgr;
            }

            set
            {
                // First assignment only subscribes; reassigning moves the handler so profile
                // changes are never heard twice.
                if (_dutProfileMgr == null)
                {
                    _dutProfileMgr = value;
                    _dutProfileMgr.ProfileChanged += OnDutProfileChanged;
                }
                else if (_dutProfileMgr != value)
                {
                    // Unsubscribe before swapping so the old manager no longer reloads cal data
                    // into this object.
                    _dutProfileMgr.ProfileChanged -= OnDutProfileChanged;
                    _dutProfileMgr = value;
                    _dutProfileMgr.ProfileChanged += OnDutProfileChanged;
                }
            }
        }

        /// <summary>
        /// Dialog helper
        /// </summary>
        public NFDialogHelper DialogHelper
        {
            get;
            set;
        }

        /// <summary>
        /// MAC layer reference
        /// </summary>
        public NoiseFigureMac Mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        /// <summary>
        /// Cold temperature value in Kelvin. This is set by user when they configure ENR.
        /// </summary>
        public double CalTCold
        {
            get { return _calData.Tcold; }
            set { _calData.Tcold = value; }
        }

        /// <summary>
        /// Number of single or double cal points taken (based on mech atten step size param).
        /// </summary>
        public int NumCalStages
        {
            get
            {
                // Integer division drops a partial step: min 0, max 30, step 10 gives 4 stages;
                // max 35 also gives 4.
                return 1 + (((int)_maxCalAtten.Value - (int)_minCalAtten.Value) / _attenStepSize.Value);
            }
        }

        /// <summary>
        /// UserCal object is never invalid unless InSAN.
        /// Returns true if all points are captured and signal path config did not change.
        /// This is set ONLY when UC status is updated.
        /// </summary>
        public bool UserCalValid
        {
            get { return _userCalValid; }
            set { _userCalValid = value; }
        }

        /// <summary>
        /// Returns true if Apply User Cal is ON and User Cal status is editable.
        /// When Apply User Cal is OFF, user cal points are invalidated and User Cal Status parameter is udpated to "Cal?".
        /// Status thus should NOT be "Cal" anymore. MAC looks at this method to see if Apply User Cal is ON.
        /// </summary>
        public bool UserCalApplied
        {
            get
            {
                // All three are needed: a valid cal with Apply Cal greyed out (Enabled false) is
                // not treated as applied.
                return _userCalValid &&
                    _applyCal.Value == OnOffValue.ON &&
                    _applyCal.Enabled;
            }
        }

        /// <summary>
        /// Returns the status of profile calibration.
        /// </summary>
        public NoiseFigureEnums.ProfileCalibrationStatus ProfileCalStatus { get; private set; }

        /// <summary>
        /// Returns true if checking signal path configuration, false otherwise.
        /// </summary>
        public bool CheckingSignalPath { get; set; }

        /// <summary>
        /// True if system downconveter parameters are saved when User Cal runs, false otherwise.
        /// If system downconverter is Off, the parameters are not saved.
        /// </summary>
        public bool IsSysDownconvParamsSaved { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas"></param>
        /// <param name="preselExist">True if preselector hardware exists, false otherwise</param>
        public NoiseFigureCalibration(NoiseFigureMeasurement meas, bool preselExist)
        {
            _meas = meas;
            _data = meas.DataDictionary;
            _preselHwExist = preselExist;
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _measFrequencyList = _data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            _ifFreqList = _data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            _systDownconv = _data.SafeGet<IBooleanParameter>("SysDownConv");
            _systDownconvSideband = _data.SafeGet<IEnumParameter>("SystDownConvSideband");
            _systLOMode = _data.SafeGet<IEnumParameter>(NameStrings.NFSysLOFreqMode);
            _autoRbw = _data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _mechAtten = _data.SafeGet<IDoubleParameter>("Mechanical Atten");
            _intPreampOnOff = _data.SafeGet<IBooleanParameter>("Internal Preamp");

            _minCalAtten = _data.SafeGet<IDoubleParameter>(NameStrings.MinUserCalAttenuation);
            _maxCalAtten = _data.SafeGet<IDoubleParameter>(NameStrings.MaxUserCalAttenuation);
            _attenStepSize = _data.SafeGet<IIntParameter>("Mechanical Atten Step Size");
            _applyCal = _data.SafeGet<IOnOffParameter>("ApplyCal");
            _calType = _data.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
            _calPending = _data.SafeGet<IBooleanParameter>(NameStrings.CalibrationPending);
            _calStatus = _data.SafeGet<IEnumParameter>(NameStrings.CalibrationStatus);

            // Sized from the current frequency list and stage count; 299.0 is the T-cold used
            // until NewCalData or a profile load supplies one.
            _calData = new CalCollection(_measFrequencyList.Value.Length, NumCalStages, 299.0, _data);
            // Starts true so the first status check compares downconverter settings against those
            // stored with the cal data.
            IsSysDownconvParamsSaved = true;

            _calDataInterpolated = _data.SafeGet<IBooleanParameter>("CalDataInterpolated");
            // Any change in the interpolated flag refreshes the cal status enum through
            // UpdateCalStatus.
            _calDataInterpolated.ValueChanged += OnCalDataInterpolatedValueChanged;

            if (_data.Contains(NameStrings.SelectDutProfile))
            {
                _selectProfile = _data.SafeGet<IIntParameter>(NameStrings.SelectDutProfile);
            }

            if (_data.Contains(NameStrings.ProfileCalOnOff))
            {
                _profileCalArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.ProfileCalOnOff);
            }

            ProfileCalStatus = NoiseFigureEnums.ProfileCalibrationStatus.None;
            CheckingSignalPath = false;
        }

        /// <summary>
        /// Initializes a new CalCollection.
        /// </summary>
        /// <param name="tcold">T-cold</param>
        public void NewCalData(double tcold)
        {
            // Discards every captured point; the size follows the present frequency list and
            // attenuation range.
            _calData = new CalCollection(_measFrequencyList.Value.Length, NumCalStages, tcold, _data);
            IsSysDownconvParamsSaved = true;

            // Set the cal data parameters of the current DUT profile
            if (_dutProfileMgr != null)
            {
                // Pushes the emptied collection into the current DUT profile so the profile does
                // not keep stale points.
                _dutProfileMgr.UpdateCalData();
            }
        }

        /// <summary>
        /// Called when measurement for a given cal point factor is done.
        /// Pass in resulting values.
        /// </summary>
        /// <param name="calFreq"></param>
        public void NewPoint(double calFreq)
        {
            // Records the result of the sweep just finished at the MAC's present attenuation, RBW
            // and preamp state; ResultArray[0] and [1] are stored as the two powers of the point.
            _calData.AddCalPoint(
                calFreq,
                (int)_mac.Attenuation,
                _rbw.Value,
                _intPreampOnOff.Value,
                _mac.CalENRValue,
                _mac.ResultArray[0],
                _mac.ResultArray[1]);

            // Set the cal data parameters of the current DUT profile
            if (_calData.LastPointUpdated && _dutProfileMgr != null)
            {
                // Profile copy is refreshed only once the collection reports its last point
                // filled, not after every point.
                _dutProfileMgr.UpdateCalData();
            }
        }

        /// <summary>
        /// Resize the cal data.
        /// </summary>
        /// <param name="points">New number of Cal points (measurement frequency)</param>
        /// <param name="forceResize">True to forcefully resize cal collection in the array manager, false otherwise</param>
        public void ResizeCalData(int points, bool forceResize)
        {
            _calData.Resize(points, forceResize);
        }


        /// <summary>
        /// Resets Interpolation count.
        /// </summary>
        public void ResetInterpolation()
        {
            if (_calData != null)
                _calData.ResetInterpolatedCount();
        }

        /// <summary>
        /// Update the cal condition to advisory msg line
        /// </summary>
        public void UpdateCalCondition()
        {
            if (UserCalApplied)
            {
                // Clear UserCal Error when User Cal is applied.
                _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCalError);

                // Status byte
                NoiseFigureEnums.CalDataInterpolationType interpType = _calData.Interpolation;
                // Set before the messages below; its change handler reruns UpdateCalStatus, so the
                // status enum follows this flag.
                _calDataInterpolated.Value = (interpType != NoiseFigureEnums.CalDataInterpolationType.None);

                switch (interpType)
                {
                    case NoiseFigureEnums.CalDataInterpolationType.PtsInterpolated:
                        _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.UserCal, NoiseFigureResources.UserCalInterpolated);
                        break;
                    case NoiseFigureEnums.CalDataInterpolationType.RbwAdjusted:
                        _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.UserCal, NoiseFigureResources.UserCalAdjustedForRBW);
                        break;
                    // Both conditions get their own message under the same UserCal status bit.
                    case NoiseFigureEnums.CalDataInterpolationType.Both:
                        _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.UserCal, NoiseFigureResources.UserCalInterpolated);
                        _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.UserCal, NoiseFigureResources.UserCalAdjustedForRBW);
                        break;
                    default:
                        _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
                        break;
                }
            }
        }

        /// <summary>
        /// Checks cal status by:
        ///
        /// USB Preamp (if exists)
        /// If the USB serial number has changed since last User Cal, the User Cal is Uncal'ed
        ///
        /// Cal Points Captured
        /// If all of the points are in the array, then user cal is applied
        ///
        /// Preselector YTF Table (if exists)
        /// User is warned if measurement freq used for UC is not found in YTF table.
        /// The YTF table is stored on preselector.
        /// </summary>
        public void CheckCalStatus()
        {
            int state = 0;

            // Short-circuits: with no valid points, a changed USB preamp or changed downconverter
            // settings, the point and YTF checks are skipped and the cal is invalid.
            if ((_calData.ValidCalPoints == 0) || 
                (!CheckUsbPreamp()) ||
                (!CheckSystemDownconv()))
            {
                state = 0;
            }
            else
            {
                state = CheckCalDataAndYtfTable();
            }

            if (state == 1)
            {
                // UC is valid
                // 1. Apply User Cal parameter is editable.
                // 2. Advisory message is issued if Apply User Cal is OFF and cal type is manual.
                // 3. Remove existing status bits for User Cal and User Cal Error
                _userCalValid = true;
                _applyCal.Enabled = true;
                // Hint is posted only when the cal is usable but not in use under manual cal type.
                if (_applyCal.Value == OnOffValue.OFF && (CalType)_calType.Value == CalType.Manual)
                {
                    _messageService.PostAdvisoryMsg(NoiseFigureResources.UserCalValid);
                }
                _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
                // Both status bits are cleared so no earlier invalid or interpolated condition
                // lingers.
                _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCalError); // ENG79091
            }
            else
            {
                // UC is invalid
                // 1. User Cal apply is OFF
                // 2. Apply User Cal parameter is Turned OFF and the parameter is NOT editable. (i.e. grayed out)
                // 3. Set status bit for User Cal Error
                // 4. Display YTF spacing advisory message if state is -1

                if (_applyCal.Value == OnOffValue.ON && !_applyCal.Enabled)
                {
                    _applyCal.Enabled = true;
                }
                _applyCal.Value = OnOffValue.OFF;
                // Greyed out afterwards so the user cannot switch an invalid cal back on.
                _applyCal.Enabled = false;
                _userCalValid = false;
                _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
                _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.UserCalError, NoiseFigureResources.UserCalInvalidated);

                // -1 means every point was captured but a high-band frequency is not near any YTF
                // table entry.
                if (state == -1) // error state
                {
                    _messageService.PostAdvisoryMsg(NoiseFigureResources.YTFSpacing);
                }
            }
        }

        /// <summary>
        /// Check if the USB serial number has changed since the last calibration.
        /// </summary>
        /// <returns>True if the serial number is unchanged, false otherwise</returns>
        private bool CheckUsbPreamp()
        {
            string currentUsbPreampNumber = _data.SafeGetValue<string>("USB Ext Preamp Serial");
            // Ordinal string comparison; both values absent (null) count as unchanged.
            return (_calData.CalUsbPASerialNum == currentUsbPreampNumber);
        }

        /// <summary>
        /// Check to see if system downconv parameters are unchanged since the last calibration.
        /// </summary>
        /// <returns></returns>
        private bool CheckSystemDownconv()
        {
            // System downconv params are not saved.
            if (!IsSysDownconvParamsSaved)
            {
                // Nothing was stored to compare against, so downconverter settings cannot
                // invalidate the cal.
                return true;
            }
            // params are saved, but have changed.
            if (_systDownconv.Value != _calData.SystemDownconv ||
                (SideBandTypes)_systDownconvSideband.Value != _calData.SystDownconvSideband ||
                (ExtLOMode)_systLOMode.Value != _calData.SystDownconvLOMode)
            {
                return false;
            }

            // fixed freq changed?
            double currentDownconvFixedFreq;
            // Which fixed frequency matters depends on LO mode: the LO one in LO-fixed mode,
            // otherwise the IF one.
            if ((ExtLOMode)_systLOMode.Value == ExtLOMode.LOFixedFreq)
            {
                currentDownconvFixedFreq = _data.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv").Value;
            }
            else
            {
                currentDownconvFixedFreq = _data.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv").Value;
            }

            // Exact comparison: any change in the fixed frequency, however small, invalidates the
            // cal.
            if (currentDownconvFixedFreq != _calData.SystDownconvFixedFreq)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check to see if measurement points are captured during calibration and
        /// if all calibration frequencies are found in the YTF table. The method first
        /// checks for calibration points (comparing the measurement list to the cal data).
        /// If preselector hardware exists, YTF table is checked (by comparing the cal data
        /// to the YTF frequency list).
        /// The method returns 0 if all cal points are not captured. If all cal points are captured and preselector
        /// hardware doesn't exist, 1 is returned. If all cal points are captured and preselector hardware exists,
        /// the method goes on to compare cal data and YTF frequencies. The method returns -1 if the cal data and
        /// YTF table don't match, signifying an YTF spacing problem. Method returns 1 if YTF frequencies are
        /// found in the cal data.
        /// </summary>
        /// <returns>Integer value representing the three levels of the cal condition.</returns>
        private int CheckCalDataAndYtfTable()
        {
            int validCalPoints = 0;

            double[] measFreqList = _measFrequencyList.Value.ToArray();
            // Alias of the RF list; replaced only when the system downconverter is on.
            double[] measFreqList2 = measFreqList;

            if (_systDownconv.Value)
            {
                // With the downconverter on, cal points are looked up at IF frequencies, while the
                // count and YTF check still use the RF list.
                measFreqList2 = _ifFreqList.Value.ToArray();
            }

            for (int i = 0; i < measFreqList2.Length; i++)
            {
                double thisMeasFreq = measFreqList2[i];

                // Preview measured RBW value
                double rbw = NoiseFigureFunctions.PreviewRbw(_autoRbw.Value, _rbw, thisMeasFreq);

                // Looked up at the present attenuation and preamp state, so points captured at
                // other settings do not count.
                if (_calData.GetCalPoint(thisMeasFreq, (int)_mechAtten.Value, _intPreampOnOff.Value, rbw, true).Valid)
                {
                    validCalPoints++;
                }
            }

            bool highBandYTFValid;
            // Don't check YTF table unless preselector exists.
            if (_preselHwExist == false)
            {
                highBandYTFValid = true;
            }
            else
            {
                highBandYTFValid = CheckHighBandYtfTable(measFreqList);
            }

            // A count match is the test; it assumes the IF list, when used, has the same length as
            // the RF list.
            if (highBandYTFValid && (validCalPoints == measFreqList.Length))
            {
                // All points are present in the Cal Collection's array
                return 1;
            }
            else if (!highBandYTFValid && (validCalPoints == measFreqList.Length)) // all cal points present, YTF spacing problem
            {
                return -1;
            }
            else //cal point missing
            {
                return 0;
            }
        }

        /// <summary>
        /// True when every measurement frequency above 3.6 GHz lies within 50 MHz of some YTF table
        /// frequency; an empty list passes.
        /// </summary>
        private bool CheckHighBandYtfTable(double[] measFreqList)
        {
            int measFreqListCount = measFreqList.Length;

            if (measFreqListCount == 0)
            {
                return true;
            }

            // Only the first and last entries decide whether any point is high band, which holds
            // when the list is sorted.
            if ((measFreqList[0] > 3.6E9) ||
                    (measFreqList[measFreqListCount - 1] > 3.6E9)) // freq is in high band. For this purpose, we exactly care only if one cal point is in high band.
            {
                if (_mac.PreselectorYTFTableFreqs.Count == 0)
                {
                    // High-band points but no YTF table at all is treated as a spacing failure.
                    return false;
                }
                else
                {
                    // Now check to see if UC measurement points are all found (within 50 MHz) in YTF table.

                    for (int i = 0; i < measFreqListCount; i++)
                    {
                        double calMeasFreq = measFreqList[i];
                        double smallestDelta = double.MaxValue;

                        if (calMeasFreq > 3.6E9)
                        {
                            foreach (double ytfTableFreq in _mac.PreselectorYTFTableFreqs)
                            {
                                double delta = Math.Abs(calMeasFreq - ytfTableFreq);
                                if (delta < smallestDelta)
                                {
                                    smallestDelta = delta;
                                }
                                // Search for this point stops at the first table entry within 50
                                // MHz; e.g. 4.02 GHz passes against a 4.0 GHz entry (delta 20
                                // MHz).
                                if (smallestDelta <= 50E6)
                                {
                                    break;
                                }
                            }

                            if (smallestDelta > 50E6)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Update calibration status param.
        /// Called when calibration is turned ON or OFF or type is changed.
        /// </summary>
        public void UpdateCalStatus()
        {
            // Manual cal shows Cal, Interpcal or Uncal; any other type always shows Intcal and
            // clears the UserCalValid hint.
            if ((CalType)_calType.Value == CalType.Manual)
            {
                if (_applyCal.Value == OnOffValue.ON)
                {
                    if (_calDataInterpolated.Value)
                    {
                        _calStatus.Value = NoiseFigureEnums.CalStatus.Interpcal;
                    }
                    else
                    {
                        _calStatus.Value = NoiseFigureEnums.CalStatus.Cal;
                    }
                    _messageService.ClearMsgLine();
                }
                else
                {
                    _calStatus.Value = NoiseFigureEnums.CalStatus.Uncal;
                }
            }
            else
            {
                _calStatus.Value = NoiseFigureEnums.CalStatus.Intcal;
                _messageService.ClearAdvisoryMsg(NoiseFigureResources.UserCalValid);
                _messageService.ClearMsgLine();
            }
        }

        private void OnCalDataInterpolatedValueChanged(object sender, EventArgs e)
        {
            UpdateCalStatus();
        }

        /// <summary>
        /// Set the cal data to MAC.
        /// </summary>
        /// <param name="calFreq">Cal frequency (pre-preselector ytf table / post-preselector ytf table / noise source esense table)</param>
        /// <param name="measFreq">Measurement frequency (pre-preselector YTF / post-preselector YTF)</param>
        public void SetCalDataToMac(double calFreq, double measFreq)
        {
            // Preview measured RBW value
            double rbw = NoiseFigureFunctions.PreviewRbw(_autoRbw.Value, _rbw, measFreq);

            // Looked up by cal frequency with the RBW previewed at the measurement frequency; the
            // final false differs from the true passed in CheckCalDataAndYtfTable.
            CalPoint point = _calData.GetCalPoint(calFreq, (int)_mechAtten.Value, _intPreampOnOff.Value, rbw, false);

            if (!point.Valid)
            {
                // A missing point turns off and greys out Apply Cal, then restarts the measurement
                // without user cal.
                _userCalValid = false;
                _applyCal.Value = OnOffValue.OFF;
                _applyCal.Enabled = false;
                _meas.AbortAndRestart();
            }
            else
            {
                _mac.CalPointPowerOn = point.PowerOn;
                _mac.CalPointPowerOff = point.PowerOff;
                _mac.CalPointENRValue = point.Enr;
            }
        }

        /// <summary>
        /// Update mech attenuation
        /// </summary>
        /// <param name="smSetPointCounter"></param>
        /// <param name="isManualCal">True if user want to see behavior for user cal performed manually
        /// False otherwise</param>
        public void UpdateCalAtten(int smSetPointCounter, bool isManualCal)
        {
            int calValue;

            // Counter 0 starts the cal at the minimum attenuation.
            if (smSetPointCounter == 0)
            {
                _mechAtten.Value = _minCalAtten.Value;
                _mac.Attenuation = _mechAtten.Value;
                return;
            }

            // Remainder 0 means a full pass over the frequency list ended; e.g. 5 frequencies step
            // attenuation at counts 5, 10, 15.
            Math.DivRem(smSetPointCounter, _measFrequencyList.Value.Length, out calValue);

            if (calValue == 0)
            {
                // Steps only if the next value stays within the maximum; otherwise manual cal
                // wraps back to the minimum and other cal leaves it at the top.
                if ((_mechAtten.Value + _attenStepSize.Value) <= _maxCalAtten.Value)
                {
                    _mechAtten.StepUp();
                    _mac.Attenuation = _mechAtten.Value;
                }
                else
                {
                    if (isManualCal)
                    {
                        _mechAtten.Value = _minCalAtten.Value;
                        _mac.Attenuation = _mechAtten.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Called when a new cal (3457A format) or state is recalled.
        /// This simply updates the userCalValid bit.
        /// </summary>
        public void OnCalDataRecalled()
        {
            // Validity after a recall is taken from the recalled Apply Cal state, not by checking
            // the points.
            _userCalValid = (_applyCal.Value == OnOffValue.ON) && _applyCal.Enabled;
        }

        /// <summary>
        /// Before starting a cal, check if required hardware exist, if noise source is on, or ENR table is valid
        /// </summary>
        /// <returns> One of the three integers: 1 could run cal, 0 cannot run cal because noise source is on, -1 cannot run cal because measurement is invalid</returns>
        public int CheckCalConditions()
        {
            // Order sets the result: an invalid measurement gives -1 before the noise source is
            // checked.
            bool measValidVal = _data.SafeGetValue<bool>(NameStrings.MeasValid);
            if (!measValidVal)
            {
                return -1;
            }
            IEnumParameter noiseSourceStateParam = _data.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);
            if ((NoiseFigureEnums.NoiseSourceState)noiseSourceStateParam.Value != NoiseFigureEnums.NoiseSourceState.Off)
            {
                return 0;
            }
            IEnumParameter enrModeParam = _data.SafeGet<IEnumParameter>(NameStrings.ENRMode);
            // If ENR Type is set to Table Based, we need to check the validity of ENR table before updating cal data
            if ((NoiseFigureEnums.ENRMode)enrModeParam.Value == NoiseFigureEnums.ENRMode.Table)
            {
                //This check is for the error case that the cal cannot be performed without the ENR table applied.
                if (!_meas.ENR.IsENRTableValid())
                {
                    _messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, NoiseFigureResources.CalCannotBePerformedWithoutENR);
                    return -1;
                }
            }

            return 1;
        }

        /// <summary>
        /// Do the UC.
        /// Not an asynchronous function, therefore not the best to run on GUI thread (if this is called from a menu event handler)
        /// </summary>
        /// <param name="resetEvents">If true, event channel collections are cleared prior to triggering measurement</param>
        /// <param name="isManualCal">True if user wants to know behavior when manual cal is performed
        /// False otherwise</param>
        public void DoCalibration(bool resetEvents, bool isManualCal)
        {
            PrepareProgressBar(isManualCal);

            // Pending is set before triggering so the measurement run is handled as a calibration.
            _calPending.Value = true;
            _meas.TrigMeas(resetEvents);
        }

        /// <summary>
        /// Switches between UH and UC progress bar
        /// </summary>
        /// <param name="isManualCal">True if user wants to invoke manual cal</param>
        private void PrepareProgressBar(bool isManualCal)
        {
            // Without a dialog helper the calibration still runs, only the progress bar is
            // skipped.
            if (DialogHelper == null) return;

            if (isManualCal)
            {
                DialogHelper.FireSetProgressBarEvent(NoiseFigureEnums.NFProgressBarType.ManualModeProgressBar);
            }
            else
            {
                DialogHelper.FireSetProgressBarEvent(NoiseFigureEnums.NFProgressBarType.UserCalProgressBar);
            }

            DialogHelper.FireUpdateProgressBarTextEvent();
        }

        /// <summary>
        /// Triggers UC synchronously.
        /// </summary>
        public void DoSyncUserCalibration()
        {
            DoCalibration(true, false);
            // Blocks the calling thread until the measurement finishes.
            _meas.WaitMeasureDone();
        }

        /// <summary>
        /// Delete the current UC data
        /// </summary>
        public void DeleteUserCal()
        {
            _userCalValid = false;
            NewCalData(299.0);
            // Enabled briefly so Apply Cal can be written OFF, then greyed out again.
            _applyCal.Enabled = true;
            _applyCal.Value = OnOffValue.OFF;
            _applyCal.Enabled = false;
        }

        #region INoiseFigureCalProfile implementation

        /// <summary>
        /// DUT profile changed event handler
        /// </summary>
        private void OnDutProfileChanged(object sender, EventArgs eventArgs)
        {
            // Swaps in the new profile's stored cal data.
            LoadCalData(_dutProfileMgr.CurrentProfile.CalData);
        }

        /// <summary>
        /// Load the DUT cal data
        /// </summary>
        /// <param name="parameters"></param>
        private void LoadCalData(Dictionary<string, Object> parameters)
        {
            double tcold = _data.SafeGet<ITemperatureParameter>(NameStrings.TCold).Value;

            // New collection uses the current frequency list, attenuation range and T-cold before
            // the profile data is loaded into it.
            _calData = new CalCollection(_measFrequencyList.Value.Length, NumCalStages, tcold, _data);
            _calData.LoadData(parameters);

            // Update applyCal status and message
            OnCalDataRecalled();
        }

        #endregion

        /// <summary>
        /// Calibration Profiles available and performs calibration.
        /// </summary>
        public void CalibrateProfiles()
        {
            // Execute asynchronous task
            var calProfilesTask = new Task(CalibrateProfilesTask);

            // Runs on a thread-pool task; exceptions inside it are not observed by the caller.
            calProfilesTask.Start();
        }

        /// <summary>
        /// Task that performs calibration on all available profiles and writes result to hardware.
        /// </summary>
        private void CalibrateProfilesTask()
        {
            bool calibrateProfiles = false;

            // Check if any of the profiles have been selected to calibrate.
            for (int i = 0; i < _profileCalArray.Size; ++i)
            {
                // Returns early when no profile is selected, so the status never leaves None.
                if (_profileCalArray[i].Value == true)
                {
                    calibrateProfiles = true;
                    break;
                }
            }

            // Exit if no profiles have been selected for calibration
            if (!calibrateProfiles)
            {
                return;
            }

            // Update the calibration profiles status
            ProfileCalStatus = NoiseFigureEnums.ProfileCalibrationStatus.Pending;

            // Request to user to make sure that noisy part is connected to the output of the instrument.
            NFDialogResult resp = DialogHelper.FireShowCalProfilesMsgEvent();

            // Any answer other than OK cancels all profiles and resets the status.
            if (resp != NFDialogResult.OK)
            {
                ProfileCalStatus = NoiseFigureEnums.ProfileCalibrationStatus.None;
                return;
            }
            else
            {
                // Update the calibration profiles status
                ProfileCalStatus = NoiseFigureEnums.ProfileCalibrationStatus.InProgress;
            }

            // Perform UC on profiles selected.
            for (int i = 0; i < _profileCalArray.Size; ++i)
            {
                if (_profileCalArray[i].Value == true)
                {
                    // Profile numbers are one-based while the selection array is zero-based;
                    // selecting triggers the profile-changed load before the cal.
                    _selectProfile.Value = i + 1;
                    // Profiles failing the pre-cal checks are skipped silently and the loop goes
                    // on.
                    if (CheckCalConditions() == 1)
                    {
                        // Synchronous so the next profile is not selected while a cal is still
                        // running.
                        DoSyncUserCalibration();
                    }
                }
            }

            // Update the calibration profiles status
            ProfileCalStatus = NoiseFigureEnums.ProfileCalibrationStatus.None;
        }

        /// <summary>
        /// Clears the cal data for profiles selected to be cal'ed.
        /// </summary>
        public void ClearProfileCalData()
        {
            IBooleanParameterArray profileCalArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.ProfileCalOnOff);

            bool sendResetCalCmd = false;

            // Clear cal data of the profiles selected.
            for (int profileNumber = 0; profileNumber < profileCalArray.Size; ++profileNumber)
            {
                if (profileCalArray[profileNumber].Value == true)
                {
                    NoiseFigureDutProfile tempProf = DutProfileManager.ProfileCollection[profileNumber];

                    // Check if we are clearing user cal data of the current profile
                    if (DutProfileManager.CurrentProfile == tempProf)
                    {
                        sendResetCalCmd = true;
                    }
                    else
                    {
                        tempProf.ClearCalData(_data);
                    }
                }
            }

            // Send reset cal command
            if (sendResetCalCmd)
            {
                _meas.DoDeleteUserCal();
            }
        }
    }
}
