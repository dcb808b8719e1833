/*
 * Builds a measurement's averaging parameters, reusing any that the parent data dictionary already
 * holds under the same key and creating the rest. The constructor then runs Initialize, which
 * resets formats, ranges, defaults and values on all seven parameters, reused ones included. Last,
 * it binds the SCPI commands under the measurement's node and, if one is given, an alias node. The
 * AverageType enum supplies the members and the SCPI and GUI names for the average-type choice.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	[DesignerCategory("")]
	public class AverageStateFactory : StateFactoryBase
	{
		protected IExpRepeatParameter _averageMode;
		protected IBooleanParameter _averageState;
		protected IIntParameter _averageNumber;
		protected IIntParameter _averageCounter;
		protected IEnumParameter _averageType;
		protected IIntParameter _hwAveraging;
		protected IBooleanParameter _hwAveragingAuto;

		/// <summary>
		/// Averaging types offered by Average Type. In each SCPI name the upper-case letters are
		/// the short form a command may use, for example MAX for MAXimum.
		/// </summary>
		public enum AverageType
		{
			[ScpiNameAttribute("LOG")]
			[GuiNameAttribute("Log")]
			[EnumGuiNameAttribute("CommonLogarithmic")]
			Log,
			[ScpiNameAttribute("MAXimum")]
			[GuiNameAttribute("Maximum")]
			[EnumGuiNameAttribute("CommonMaximum")]
			Maximum,
			[ScpiNameAttribute("MINimum")]
			[GuiNameAttribute("Minimum")]
			[EnumGuiNameAttribute("CommonMinimum")]
			Minimum,
			[ScpiNameAttribute("RMS")]
			[GuiNameAttribute("Rms")]
			[EnumGuiNameAttribute("AvgTypeRms")]
			Rms,
			[ScpiNameAttribute("SCALar")]
			[GuiNameAttribute("Scalar")]
			[EnumGuiNameAttribute("AvgTypeScalar")]
			Scalar
		}

		/// <summary>
		/// Chains with allowTACount false, so no TACount commands are bound.
		/// </summary>
		public AverageStateFactory(IDataDictionary parent, string measNode, string measNodeAlias=null) : this(parent, measNode, false, measNodeAlias) { }

		public AverageStateFactory(IDataDictionary parent, string measNode, bool allowTACount, string measNodeAlias=null) : base("AverageStateFactory")
		{
			// ********* Data Objects ********
			if (parent.Contains("Average Counter"))
			{
				// A parameter the parent already holds is reused, so both share one object.
				// Otherwise a new one is created with the key that lookup expects.
				_averageCounter = parent["Average Counter"] as IIntParameter;
			}
			else
			{
				_averageCounter = new IntParameter();
				_averageCounter.Key = "Average Counter";
			}

			if (parent.Contains("Average Number"))
			{
				_averageNumber = parent["Average Number"] as IIntParameter;
			}
			else
			{
				_averageNumber = new IntParameter();
				_averageNumber.Key = "Average Number";
			}

			// HW Averaging
			if (parent.Contains("HwAveraging"))
				_hwAveraging = parent["HwAveraging"] as IIntParameter;
			else
			{
				_hwAveraging = new IntParameter();
				_hwAveraging.Key = "HwAveraging";
			}
				
			if (parent.Contains("HwAveragingAuto"))
				_hwAveragingAuto = parent["HwAveragingAuto"] as IBooleanParameter;
			else 
			{
				_hwAveragingAuto = new BooleanParameter();
				_hwAveragingAuto.Key = "HwAveragingAuto";
			}

			if (parent.Contains("Average Mode"))
			{
				_averageMode = parent["Average Mode"] as IExpRepeatParameter;
			}
			else
			{
				_averageMode = new ExpRepeatParameter();
				_averageMode.Key = "Average Mode";
			}

			if (parent.Contains("Average State"))
			{
				_averageState = parent["Average State"] as IBooleanParameter;
			}
			else
			{
				_averageState = new BooleanParameter();
				_averageState.Key = "Average State";
			}

			if (parent.Contains("Average Type"))
			{
				_averageType = parent["Average Type"] as IEnumParameter;
			}
			else
			{

				// When the parent has none, all five AverageType values are registered on the new
				// parameter.
				_averageType = new EnumParameter<AverageType>(false, null);

				_averageType.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Log, true));
				_averageType.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Maximum, true));
				_averageType.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Minimum, true));
				_averageType.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Rms, true));
				_averageType.Members.Add(EnumUtils.CreateEnumMemberInfo(AverageType.Scalar, true));

				_averageType.Key = "Average Type";
			}
			// Initialize must run after every field is assigned, because it writes to each one. It
			// also overwrites the values of reused parameters.
			Initialize();
			SetupScpiCommand(measNode, allowTACount);
			// The alias registers the same parameter objects under a second SCPI root, so both
			// command trees drive one state.
			if(measNodeAlias != null)
				SetupScpiCommand(measNodeAlias, allowTACount);
			
		}

		/// <summary>
		/// Each parameter's Value is set equal to its DefaultValue, so construction leaves
		/// averaging in its preset state.
		/// </summary>
		private void Initialize()
		{
			//// Average Type
			
			_averageType.DefaultValue				= AverageType.Log;
			_averageType.Value						= AverageType.Log;
			_averageType.SaveRecallType				= SaveRecallType.Setting;
			
			// Average Counter
			_averageCounter.FormatString			= "{0:A4}";
			_averageCounter.FormattedValue			= "1";
			// Average Counter gets a range and value here but no SCPI command in SetupScpiCommand.
			_averageCounter.MaxValue				= 100000;
			_averageCounter.MinValue				= 0;
			_averageCounter.DefaultValue			= 1;
			_averageCounter.Value					= 1;
			_averageCounter.SaveRecallType			= SaveRecallType.Setting;

			// Average Number
			_averageNumber.FormatString				= "{0:G}";
			_averageNumber.MaxValue					= 20001;
			_averageNumber.MinValue					= 1;
			_averageNumber.DefaultValue				= 10;
			_averageNumber.Value					= 10;
			_averageNumber.SaveRecallType			= SaveRecallType.Setting;

			// HwAveraging
			_hwAveraging.FormatString = "{0:G}";
			_hwAveraging.MaxValue = 65535;
			_hwAveraging.MinValue = 1;
			_hwAveraging.DefaultValue = 1;
			_hwAveraging.Value = 1;
			_hwAveraging.SaveRecallType = SaveRecallType.Setting;

			// HWAveragingAuto
			_hwAveragingAuto.FormatProvider = null;
			// Unlike the other averaging parameters, HwAveragingAuto gets no SaveRecallType here.
			_hwAveragingAuto.FormatString = null;
			_hwAveragingAuto.FormattedValue = "On";
			_hwAveragingAuto.WrapAround = true;
			_hwAveragingAuto.DefaultValue = true;
			_hwAveragingAuto.Value = true;

			// Average State
			_averageState.FormatProvider			= null;
			_averageState.FormatString				= null;
			_averageState.FormattedValue			= "On";
			_averageState.WrapAround				= true;
			_averageState.DefaultValue				= false;
			_averageState.Value						= false;
			_averageState.SaveRecallType     = SaveRecallType.Setting;

			// Average Mode
			_averageMode.FormatProvider				= null;
			_averageMode.FormatString				= "";
			_averageMode.FormattedValue				= "Exponential";
			_averageMode.WrapAround					= true;
			_averageMode.DefaultValue				= ExpRepeatParameter.ExpRepeat.Exponential;
			_averageMode.Value						= ExpRepeatParameter.ExpRepeat.Exponential;
			_averageMode.SaveRecallType				= SaveRecallType.Setting;
		}

		protected void SetupScpiCommand(string node, bool allowTACount)
		{
			// This is the root for every averaging command. For example, node "SPECtrum" yields
			// "[:SENSe]:SPECtrum:AVERage:COUNt" for Average Number, where square brackets mark an
			// optional SCPI node.
			string rootScpi = "[:SENSe]:" + node;

			SetScpiCommand(_averageMode,			rootScpi + ":AVERage:TCONtrol");

			SetScpiCommand(_averageState,			rootScpi + ":AVERage[:STATe]");
			SetScpiCommand(_averageNumber,			rootScpi + ":AVERage:COUNt");
			SetScpiCommand(_averageType,			rootScpi + ":AVERage:TYPE");
			// TACount and its AUTO form are bound only when the caller allows them. Otherwise both
			// hardware-averaging parameters have no SCPI.
			if (allowTACount)
			{
				SetScpiCommand(_hwAveraging, rootScpi + ":AVERage:TACount");
				SetScpiCommand(_hwAveragingAuto, rootScpi + ":AVERage:TACount:AUTO");
			}
		}
	}
}
