/*
 * Builds the MeasurementInfo entries for the summary display and supplies the text handlers that
 * render their names and results. Each handler unpacks settings from the entry's Appendix object
 * array, looks up a parameter array in DataDictionary by a key prefix plus an element number, and
 * formats one entry. Numeric handlers show "---" for the -999 marker. GetObjectReference caches
 * shared instrument parameters in fields, builds local parameters when some keys are absent, and
 * retunes the averaging parameters. The Appendix layout given to GetMeasurementInfo must match the
 * slots the chosen handler reads, or the casts throw.
 */
using System;
using System.ComponentModel;

using System.Runtime.InteropServices;

using BriroDor.Application;
using BriroDor.Vsa;
using BriroDor.Types;
using Keysight.SA.Data;


namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Brief description for GSM Measurement
    /// </summary>
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
		#region Common Functions

		/// <summary>
		/// Set up measurement information
		/// </summary>
		/// <param name="categoryName">The name of the category.</param>
		/// <param name="itemName">The name of the measurement.</param>
		/// <param name="catEnable">Radio command to enable the category.</param>
		/// <param name="itemEnable">Radio command to enable the individual measurement.</param>
		/// <param name="measNameDelegate">The method to call to get the measurement display name.</param>
		/// <param name="resultDelegate"> Result delegate can be null.In this case measured result will display as hyphens("--").It should be not null for Result delegates displayed only.</param>
		/// <param name="refreshKeys">The Parameter Keys array.</param>
		/// <param name="appendix">It is optional to clue measurement display name and result.</param>
		/// <returns><see cref="MeasurementInfo"/></returns>
		private MeasurementInfo GetMeasurementInfo(string categoryName, string itemName,
		                                        IBooleanParameter catEnable, IBooleanParameter itemEnable,
		                                        UpdateDisplayTextHandler measNameDelegate,
		                                        UpdateDisplayTextHandler resultDelegate,
		                                        string[] refreshKeys, object appendix)
		{
			//Create Info object
			MeasurementInfo info = new MeasurementInfo(categoryName, itemName);
			// Both enable parameters are stored even when null. The later arguments are assigned
			// only when non-null, so the MeasurementInfo keeps its own defaults for any that are
			// omitted.
			info.CategoryEnableData = catEnable;
			info.MeasEnableData = itemEnable;
			
			if(measNameDelegate != null)
				info.UpdateMeasNameHandler = measNameDelegate;	
			
			if(resultDelegate != null)
				info.UpdateResultHandler = resultDelegate;

			if(appendix != null)
				info.Appendix = appendix;

			if(refreshKeys != null)
				info.RefreshSummaryDisplayKeys = refreshKeys;

			return info;
		}

		/// <summary>
		/// Appendix layout is {key, int index, optional unit string, optional double "not
		/// available" value}. For example, {"X", 2, "dB"} reads element 2 of array "X" and gives
		/// "---" if it equals -999; otherwise it gives the formatted value plus " dB".
		/// </summary>
		private string UDTH_OneDimArray(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;
			string paraPrefix = (string)obj[0];
			int index = (int)obj[1];
			double valueNA = -999;
			// The custom marker sits in slot 3, so supplying one also requires a unit string in
			// slot 2.
			if (obj.Length > 3)
				valueNA = (double)obj[3];

			IParameter parameter = DataDictionary.SafeGet<IParameterArray>(paraPrefix)[index];
			// Unboxing with (double) needs the boxed value to be exactly a double, so this handler
			// suits only double-valued arrays.
			if ((double)((IDataObject)parameter).Value == valueNA)
				return "---";

			string unit = "";
			if(obj.Length >2)
				unit = " " + (string)obj[2];

			return parameter.FormattedValue + unit;
		}

		/// <summary>
		/// Appendix layout is {prefix, int element, int index, optional unit}. For example,
		/// {"Foo_", 1, 3, "Hz"} reads element 3 of the array keyed "Foo_1".
		/// </summary>
		private string UDTH_TwoDimArray(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;

			string paraPrefix = (string)obj[0];
			string element = ((int)obj[1]).ToString();
			int index = (int)obj[2];

			IParameter parameter = DataDictionary.SafeGet<IParameterArray>(paraPrefix + element)[index];
			// Int and double values are compared separately because unboxing must match the stored
			// type exactly.
			if (parameter is IIntParameter)
			{
				if ((int)((IDataObject)parameter).Value == -999)
					return "---";
			}
			else
			{
				if ((double)((IDataObject)parameter).Value == -999)
					return "---";
			}

			string unit = "";
			if(obj.Length > 3)
				unit = " " + (string)obj[3];

			return parameter.FormattedValue + unit;
		}

		/// <summary>
		/// Uses slot 2 as the reference prefix, slot 3 as a one-placeholder format and slot 4 as
		/// the element number. It always shows element 0 of the reference frequency array.
		/// </summary>
		private string UDTH_OrfsRefMeasName(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;
			
			string referencePara = (string)obj[2];
			string referenceFormat = (string)obj[3];
			string referenceElementIndex = ((int)obj[4]).ToString();

			return String.Format(referenceFormat, 
			                     DataDictionary.SafeGet<IFrequencyParameterArray>(referencePara + referenceElementIndex)[0].FormattedValue);
		}

		private string UDTH_OrfsMeasName(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;

			string referencePara = (string)obj[1];
			string offset1Para = (string)obj[2];
			string format = (string)obj[3];
			string elementIndex = ((int)obj[4]).ToString();
			int index = (int)obj[5];

			// The format receives the 1-based position (index 0 shows "1"), then the reference and
			// offset frequencies at that same index.
			return String.Format(format, (index + 1).ToString(), DataDictionary.SafeGet<IFrequencyParameterArray>(referencePara + elementIndex)[index].FormattedValue,
			                     DataDictionary.SafeGet<IFrequencyParameterArray>(offset1Para + elementIndex)[index].FormattedValue);
		}

		/// <summary>
		/// Reads slot 0 as the result prefix and slots 4 and 5 as element and index. This matches
		/// the positions UDTH_OrfsMeasName reads, so one Appendix array can drive both the name and
		/// the result of an entry.
		/// </summary>
		private string UDTH_OrfsResult(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;

			string paraPrefix = (string)obj[0];
			string elementIndex = ((int)obj[4]).ToString();
			int index = (int)obj[5];

			IParameter parameter = DataDictionary.SafeGet<IParameterArray>(paraPrefix + elementIndex)[index];
			if ((double)((IDataObject)parameter).Value == -999)
				return "---";
			return parameter.FormattedValue;
		}

		private string UDTH_PvtGroup(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;

			string elementIndex = ((int)obj[0]).ToString();
			int index = (int) obj[1];

			// The group flag lives in "PvtGroupResult_" plus the element number. True shows "Pass"
			// and false shows "Fail".
			bool groupResult = DataDictionary.SafeGet<IBooleanParameterArray>("PvtGroupResult_" + elementIndex)[index].Value;
			string returnValue = "Pass";
			if (groupResult == false)
				returnValue = "Fail";

			return returnValue;
		}


		private string UDTH_PvtPassFail(MeasurementInfo info)
		{
			object[] obj = (object[])info.Appendix;
			int value;
			string elementIndex = ((int)obj[0]).ToString();
			int index = (int)obj[1];
			string returnValue = "";

			// Test codes come from "PvtTestResult_" plus the element number, at the given index.
			value = DataDictionary.SafeGet<IIntParameterArray>("PvtTestResult_" + elementIndex)[index].Value;
			switch(value)
			{
				// Code -1 and any unlisted code both show "Not Tested". Only 0 and 1 give a
				// verdict.
				case -1:
				default:
					returnValue = "Not Tested";
					break;
				case 0:
					returnValue = "Pass";
					break;
				case 1:
					returnValue = "Fail";
					break;
			}

			return returnValue;
		}

        /// <summary>
        /// Function to grasp reference
        /// </summary>
        private void GetObjectReference()
        {
			// If no "Radio Device" exists in the dictionary, a parameter is built with BASE as
			// default and current value. It is saved with state or settings, and is held only in
			// this field here.
			m_radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;   
			if (m_radioDevice == null)
			{
				m_radioDevice = new EnumParameter<RadioDevice>(true);
			    m_radioDevice.Key = "Radio Device";
				m_radioDevice.DefaultValue = RadioDevice.BASE;
				m_radioDevice.Value = m_radioDevice.DefaultValue;
				m_radioDevice.SaveRecallType = SettingSaveRecallType.SaveAsStateOrSettings;
			}

			// These lookups are cached once in fields so later code can use them without repeated
			// dictionary access.
			m_btsType = (IEnumParameter)DataDictionary.SafeGet("BTSType");
            m_infoBw = (IFrequencyParameter)DataDictionary.SafeGet("Cgsm InfoBw");
			m_viewSwitch = (IEnumParameter)DataDictionary.SafeGet(SAMParameterNameString.ViewSelect);
			m_centerFreq = (IFrequencyParameter)DataDictionary.SafeGet("Center Frequency");
			m_totalAttenuation = (IRelativeAmplitudeParameter)DataDictionary.SafeGet("TotalAtten");
			m_optAttenMinClip = (IEnumParameter)DataDictionary.SafeGet("Optimize Mechanical Atten Range");
			m_enforceAutoAtten = (IBooleanParameter)DataDictionary.SafeGet("_EnforceAutoAtten");
			
			//Workaround for FIQ
			if(m_optAttenMinClip == null)
				m_optAttenMinClip = CreatePowRagneOptCommand();
		   	
			// Preamp, preselector, input and IF gain references come from the same shared
			// dictionary as the settings above.
			m_internalPreampState = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
			m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");
			m_rfSignalInput = (IEnumParameter)DataDictionary.SafeGet("RF Signal Input");
			m_inputCoupling = (IEnumParameter)DataDictionary.SafeGet("Input Coupling");		
			m_ifGainState = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
			m_ifGainAutoState = (IBooleanParameter)DataDictionary.SafeGet("IFGainAuto");

			// Double and float result trace arrays are fetched separately under their own keys.
			m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
			m_traceArrayFloat = DataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArrayFloat");
			
			//Parameter changes or adds in CGSM 
			DataDictionary.SafeGet<IIntParameter>("Average Number").DisplayName = "Avg Number";
			// Default and current value are both set to Repeat, so a preset and the present state
			// agree.
			_averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			_averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;	
			_averageNumber.MaxValue = 10000;
			_averageNumber.DisplayName = "Avg/Hold Number";
		    // The counter's maximum follows the new 10000 limit, so the counter can reach any
		    // allowed average number.
		    _averageCounter.MaxValue = _averageNumber.MaxValue; 
        }

        /// <summary>
        /// Create the Power range optimization switch for FIQ
        /// Instrument of FIQ doesn't have Power optimization parameter.
        /// </summary>
        /// <returns></returns>
        private IEnumParameter CreatePowRagneOptCommand()
        {
			IEnumParameter powOptTempCmd;
            // Built with the same key the lookup above uses, defaulting to Mech and saved with
            // state only. It stands in for the parameter when the instrument provides none.
            powOptTempCmd = new EnumParameter<PowRfRangeOptCommandType>(true);
            powOptTempCmd.DefaultValue = PowRfRangeOptCommandType.Mech;
            powOptTempCmd.Key = "Optimize Mechanical Atten Range";
            powOptTempCmd.Value = powOptTempCmd.DefaultValue;
            powOptTempCmd.SaveRecallType = SettingSaveRecallType.SaveAsState;            
            return powOptTempCmd;
        }

        #endregion
    }
}
