using System;
using System.Collections.Specialized;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System.ComponentModel;
using Common.DR;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This Data Object class factory is used to create the meascoomon BBIQ I and Q
	/// Gain Range parameters for use in any VSA measurement.
	/// </summary>
	[DesignerCategory("")]
	public class BBIQRangeParamFactory : StateFactoryBase
	{
		string _debugMeasName;
		BBIQGainRangeParameter _iRange;
		BBIQGainRangeParameter _qRange;
		IOnOffParameter _rangeAuto;
		IOnOffParameter _rangeAutoShadow;
		IBooleanParameter _rangeAutoSupported;
		IOnOffParameter _qSameAsI;
		private bool _bCreateScpi = true;
		
		/// <summary>
		/// Chains with rangeAutoSupported true and leaves SCPI creation on.
		/// </summary>
		public BBIQRangeParamFactory(IDataDictionary parent, string debugMeasName)
			: this(parent, true, debugMeasName) { }

		public BBIQRangeParamFactory(IDataDictionary parent, bool rangeAutoSupported, string debugMeasName)
			: base("BBIQRangeParamFactory")
		{
			this._debugMeasName = debugMeasName;
			CreateDataObjects(parent, rangeAutoSupported);
		}


		public BBIQRangeParamFactory(IDataDictionary parent, bool rangeAutoSupported, string debugMeasName, bool bHasScpi)
			: base("BBIQRangeParamFactory")
		{
			// This is set before CreateDataObjects, which reads the flag to decide whether to bind
			// SCPI. Assigning it afterwards would have no effect on these parameters.
			_bCreateScpi = bHasScpi;
			this._debugMeasName = debugMeasName;
			CreateDataObjects(parent, rangeAutoSupported);
		}

		protected void CreateDataObjects(IDataDictionary parent, bool rangeAutoSupported)
		{
			// Check to see if BBIQ is supported.   If not, then don't create Range Parameters or SCPI
			SupportedInputParameter inputs = parent["SupportedInputs"] as SupportedInputParameter;

			// The debug name gets a suffix for each channel, for example "MyMeas:IRange". Both
			// ranges default to the IF gain range.
			_iRange = new BBIQGainRangeParameter(true, _debugMeasName + ":IRange");
			_iRange.DefaultValue = BbiqGainRange.IF;
			_iRange.Key = "BBIQ I Range";
			_iRange.Value = _iRange.DefaultValue;
			_iRange.SaveRecallType = SaveRecallType.Setting;

			_qRange = new BBIQGainRangeParameter(false, _debugMeasName + ":QRange");
			_qRange.DefaultValue = BbiqGainRange.IF;
			_qRange.Key = "BBIQ Q Range";
			_qRange.Value = _qRange.DefaultValue;
			_qRange.SaveRecallType = SaveRecallType.Setting;


			// Range auto defaults to off and is saved with settings. SaveRangeAutoShadow disables
			// it when range auto is not supported.
			_rangeAuto = new OnOffParameter();
			_rangeAuto.DefaultValue = OnOffValue.Off;
			_rangeAuto.Key = "BBIQ Range Auto";
			_rangeAuto.Value = _rangeAuto.DefaultValue;
			_rangeAuto.SaveRecallType = SaveRecallType.Setting;

			_rangeAuto.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.TriggerAndRange);

			// The shadow's DefaultValue (On) is the value that SaveRangeAutoShadow forces onto
			// range auto, while its Value holds the user's saved choice. It starts disabled and is
			// not saved or recalled.
			_rangeAutoShadow = new OnOffParameter();
			_rangeAutoShadow.DefaultValue = OnOffValue.On;
			_rangeAutoShadow.Key = "BBIQ Range Auto Shadow";
			_rangeAutoShadow.Value = OnOffValue.Off;
			_rangeAutoShadow.SaveRecallType = SaveRecallType.None;
			_rangeAutoShadow.Enabled = false;
			
			// Stores the constructor's rangeAutoSupported argument in the dictionary so the static
			// helpers can read it by key. It is not saved with settings.
			_rangeAutoSupported = new BooleanParameter();
			_rangeAutoSupported.DefaultValue = rangeAutoSupported;
			_rangeAutoSupported.Key = "BBIQ Range Auto Supported";
			_rangeAutoSupported.Value = _rangeAutoSupported.DefaultValue;
			_rangeAutoSupported.SaveRecallType = SaveRecallType.None;

			_qSameAsI = new OnOffParameter();
			_qSameAsI.DefaultValue = OnOffValue.Off;
			_qSameAsI.Key = "BBIQ Range QSameAsI";
			_qSameAsI.Value = _qSameAsI.DefaultValue;
			_qSameAsI.SaveRecallType = SaveRecallType.Setting;

			if ( _bCreateScpi && inputs.SupportsBBIQ)
			{
				_iRange.CreateScpi(_scpiExtender);
				_qRange.CreateScpi(_scpiExtender);
				SetScpiCommand(_rangeAuto,       "[:SENSe]:VOLTage:IQ:RANGe:AUTO");
				SetScpiCommandAlias(_rangeAuto,     "[:SENSe]:POWer:IQ:RANGe:AUTO");
				SetScpiCommand(_qSameAsI,       "[:SENSe]:VOLTage:IQ:MIRRored");
				SetScpiCommandAlias(_qSameAsI,     "[:SENSe]:POWer:IQ:MIRRored");
			}
		}

		/// <summary>
		/// Call this function only for measurements which supports Auto Range.
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="dr"></param>
		/// <param name="rangeAutoCalculator"></param>
		public static void AddBbiqRangeDepInfos(IDataDictionary dict, DependencyResolver dr, BbiqRangeAutoValueCalculator rangeAutoCalculator)
		{
			dr.Add(new BbiqRefZDepInfo(BBIQGainRangeDBmParameter.BbiqReferenceZ));
			dr.Add(new BbiqRangeAutoDepInfo(dict, rangeAutoCalculator));
			dr.Add(new BbiqQSameAsIDepInfo(dict));
			dr.Add(new BbiqIRangeDepInfo(dict));
			dr.Add(new BbiqQRangeDepInfo(dict));
		}

		/// <summary>
		/// Call this function only for measurements which not support Auto RAnge.
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="dr"></param>
		public static void AddBbiqRangeDepInfos(IDataDictionary dict, DependencyResolver dr)
		{
			IBooleanParameter rangeAutoSupported = dict["BBIQ Range Auto Supported"] as IBooleanParameter;
			// Delegates with a null calculator, so the range-auto dependency info is still added.
			AddBbiqRangeDepInfos(dict, dr, null);
		}

		public static void AddBbiqRangeAbortAndRestartDepInfos(IDataDictionary dict, DependencyResolver dr, IMeasurement meas)
		{
			// Check to see if BBIQ is supported.   If not, then don't add the dependent info.
			SupportedInputParameter inputs = dict["SupportedInputs"] as SupportedInputParameter;
			IBooleanParameter rangeAutoSupported = dict["BBIQ Range Auto Supported"] as IBooleanParameter;
			// Nothing is added when the dictionary has no supported-inputs entry or BBIQ is not
			// supported.
			if (inputs != null && inputs.SupportsBBIQ)
			{
				Type[] typesToTriggerAbortAndRestart;
				if (rangeAutoSupported.Value)
				{
                    typesToTriggerAbortAndRestart = new Type[] { typeof(BbiqRangeAutoDepInfo), typeof(BbiqIRangeDepInfo), typeof(BbiqQRangeDepInfo) };
				}
				else
				{
                    typesToTriggerAbortAndRestart = new Type[] { typeof(BbiqIRangeDepInfo), typeof(BbiqQRangeDepInfo) };
				}

				dr.Add(new BbiqAbortAndRestartDepInfo(meas, typesToTriggerAbortAndRestart));
			}
		}

		public static void SaveRangeAutoShadow(IDataDictionary dict)
		{
			IBooleanParameter rangeAutoSupported = dict["BBIQ Range Auto Supported"] as IBooleanParameter;
			// Acts only when the supported flag exists and is false. When range auto is supported,
			// the user's setting stays live.
			if (rangeAutoSupported == null)
				return;

			if (rangeAutoSupported.Value)
				return;

			IOnOffParameter rangeAuto = dict["BBIQ Range Auto"] as IOnOffParameter;
			IOnOffParameter rangeAutoShadow = dict["BBIQ Range Auto Shadow"] as IOnOffParameter;

			// Save away the range auto parameter so that
			// both the scpi and the gui are hidden from the user.
			OnOffValue userRangeAuto = rangeAuto.Value;
			// For example, if the user had Off, range auto is forced to On and disabled, and the
			// shadow, now enabled, takes Off. Each value is compared before assignment so
			// unchanged values are not written again.
			if (rangeAuto.Value != rangeAutoShadow.DefaultValue)
				rangeAuto.Value = rangeAutoShadow.DefaultValue;

			rangeAuto.Enabled = false;
			rangeAutoShadow.Enabled = true;
			if (rangeAutoShadow.Value != userRangeAuto)
				rangeAutoShadow.Value = userRangeAuto;
		}

		public static void RestoreRangeAutoFromShadow(IDataDictionary dict)
		{
			IBooleanParameter rangeAutoSupported = dict["BBIQ Range Auto Supported"] as IBooleanParameter;
			if (rangeAutoSupported == null)
				return;

			if (rangeAutoSupported.Value)
				return;

			IOnOffParameter rangeAuto = dict["BBIQ Range Auto"] as IOnOffParameter;
			IOnOffParameter rangeAutoShadow = dict["BBIQ Range Auto Shadow"] as IOnOffParameter;

			// Reverses SaveRangeAutoShadow by disabling the shadow, re-enabling range auto and
			// giving it the saved value. It should follow a Save, because until then the shadow
			// holds its initial Off.
			rangeAutoShadow.Enabled = false;
			rangeAuto.Enabled = true;
			if (rangeAuto.Value != rangeAutoShadow.Value)
				rangeAuto.Value = rangeAutoShadow.Value;
		}

		public static NameValueCollection SharingCollection()
		{
			// Maps each dictionary key to its primary VOLTage command, without the POWer aliases.
			// The strings match the ScpiStrings constants.
			NameValueCollection sharingCollection = new NameValueCollection();
			sharingCollection.Add("BBIQ Range Auto", "[:SENSe]:VOLTage:IQ:RANGe:AUTO");
			sharingCollection.Add("BBIQ Range QSameAsI", "[:SENSe]:VOLTage:IQ:MIRRored");
			sharingCollection.Add("BBIQ I Range", "[:SENSe]:VOLTage:IQ:I:RANGe:LEVel");
			sharingCollection.Add("BBIQ Q Range", "[:SENSe]:VOLTage:IQ:Q:RANGe:LEVel");
			return sharingCollection;
		}

		/// <summary>
		/// Nested class to provide a central place for all BBIQ Range Scpi strings
		/// </summary>
		[DesignerCategory("")]
		public class ScpiStrings
		{
			public const string BbiqIRange = "[:SENSe]:VOLTage:IQ:I:RANGe:LEVel";
			public const string BbiqQRange = "[:SENSe]:VOLTage:IQ:Q:RANGe:LEVel";
			public const string BbiqRangeAuto = "[:SENSe]:VOLTage:IQ:RANGe:AUTO";
			public const string BbiqRangeAutoAlias = "[:SENSe]:POWer:IQ:RANGe:AUTO";
			public const string BbiqRangeQSameAsI = "[:SENSe]:VOLTage:IQ:MIRRored";
			public const string BbiqRangeQSameAsIAlias = "[:SENSe]:POWer:IQ:MIRRored";
		}
	}
}
