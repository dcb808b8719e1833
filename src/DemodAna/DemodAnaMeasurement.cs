using Agilent.Physics;

using BriroDor.Application;
using BriroDor.Measurements.VSA;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Graph.DrawEngine;
using System;
using System.ComponentModel;


using BriroDor.Vsa.DemodSettings;
using VsaDemod = BriroDor.Vsa.DemodSettings.VsaDemod;


using ttm = BriroDor.Types.TraceMath;
using Agilent.TMFramework.DataVisualization;

using tt = BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.DemodAna {
	public class DemodAnaMeasurement : VsaMeasurementBase {

		#region Class Construction
		public DemodAnaMeasurement(PhysicsRequestFactory phys, 
                                     BriroDor.Application.IApplication parentApp, 
                                     BriroDor.InstInterfaces.IMessageService msgService,
                                     VsaBaseMeasConfig measConfig) :
			base(phys, parentApp, msgService, "Analog Demod", MeasName, "ADEMod", measConfig) {
			HelpContext = 21239;
		}

		protected override void OnPresetting(object sender, EventArgs e) {
			base.OnPresetting(sender, e);

			Keysight.SA.Data.IParameter span = (DataDictionary[NameStringMeas.InputSpan] as Keysight.SA.Data.IParameter);
			// Span is preset again only for recalls carrying PreserveMask or FileHeader bits; the
			// as-cast assumes the event args are SaveRecallTypeArgs and throws a null reference
			// otherwise.
			if (span != null && (((e as SaveRecallTypeArgs).Type & (SA.Serialize.SaveRecallType.PreserveMask | SA.Serialize.SaveRecallType.FileHeader)) != 0)) {
				span.Preset();			// Restore Span from Screen Area calculations.
			}
		}
		protected override void CreateStateFactory(StateFactoryManager factoryManager) {
			// Base states have to exist before DisplayLayout can be looked up below.
			base.CreateStateFactory(factoryManager);			// Must be called to install standard Meas/VSA States.
			// Add each of my own state factory classes that don't use the input data attributes on the strings.
			factoryManager.Add(new AnDemodStateFactory(this), true);	// Create the Analog demod's non-Data Attribute based States.

			// Sets the default display layout of Analog Demod measurement scren.
			var displayLayoutType = (DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter);
			// Changes only the default; the current layout value keeps its value until the next
			// preset.
			displayLayoutType.DefaultValue = DisplayLayoutType.Grid2x2;		// This is the new layout 2x2
		}



		public override void AddScpi(ScpiTree theTree) {
			base.AddScpi(theTree);
			_dispTrace.AddCarrierScpi(theTree);
		}

		protected override void ConnectRelatedDataObjects() {
			base.ConnectRelatedDataObjects();

			// AM, FM and PM are registered as pure superiors so that a change to any of them
			// drives the DemodType dependency.
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringAnDemod.AM));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringAnDemod.FM));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStringAnDemod.PM));
			// SuperiorList order AM, FM, PM is relied on by index in DemodTypeDepInfo.
			DependencyResolver.Add(new DemodTypeDepInfo(DataDictionary, NameStringAnDemod.DemodType,	//target key : ANDemod DemodType
					new [] { NameStringAnDemod.AM, NameStringAnDemod.FM, NameStringAnDemod.PM }));		// if one state is changed, DemodType is updated.
		}
		#endregion

		//Analog Demod needs to be able to do it's own thing with PathControl Filters, so we override the default behavior
		//so that it does not need WidebandIQ when it turns a thing on.
		public override bool UWPathControlEnabled {
			// Always true, so path control filters are handled here without needing wideband IQ.
			get { return true; } 
		}

		public override PhNoiseOptHwParmType PhNoiseOptDefault {
			get { return PhNoiseOptHwParmType.WideOffset; }
		}

		#region Meas. Overrides
		public static readonly string MeasName = "Analog";
		#endregion
	}

	#region DemodTypeDepInfo
	/// <summary>
	/// Implements the Demod Type state's dependency on the AM, FM and PM states
	/// </summary>
	class DemodTypeDepInfo : VsaDepInfoBase {

		public DemodTypeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
				: base(dict, targetKey, dependsOn) { }

		/// <summary>
		/// Reduces the three booleans to one type with AM taking priority, then FM; when all three
		/// are false the result is PM.
		/// </summary>
		public override void Adjust() {
			Keysight.SA.Data.IEnumParameter targetVal = _externalObj as Keysight.SA.Data.IEnumParameter;

			Keysight.SA.Data.IBooleanParameter isAM = _data[SuperiorList[0]] as Keysight.SA.Data.IBooleanParameter;
			Keysight.SA.Data.IBooleanParameter isFM = _data[SuperiorList[1]] as Keysight.SA.Data.IBooleanParameter;
			Keysight.SA.Data.IBooleanParameter isPM = _data[SuperiorList[2]] as Keysight.SA.Data.IBooleanParameter;

			// Groups the change so setting the type does not restart the measurement.
			using (new NoRestartChangeGroup(this)) {
				if (isAM.Value)
					targetVal.Value = AnalogDemodType.AM;
				else if (isFM.Value)
					targetVal.Value = AnalogDemodType.FM;
				else
					targetVal.Value = AnalogDemodType.PM;
			}
		}

		/// <summary>
		/// This does not set the superior. This is done instead in ConnectRelatedDataObjects, it should be noted that this is the old way to handle it
		/// </summary>
		public override void FirstChange() {
			Keysight.SA.Data.IEnumParameter targetVal = _externalObj as Keysight.SA.Data.IEnumParameter;

			Keysight.SA.Data.IBooleanParameter isAM = _data[SuperiorList[0]] as Keysight.SA.Data.IBooleanParameter;
			Keysight.SA.Data.IBooleanParameter isFM = _data[SuperiorList[1]] as Keysight.SA.Data.IBooleanParameter;
			Keysight.SA.Data.IBooleanParameter isPM = _data[SuperiorList[2]] as Keysight.SA.Data.IBooleanParameter;
			// The cast assumes the target holds an AnalogDemodType; any other value falls to
			// default and leaves the booleans as they are.
			AnalogDemodType demodType = (AnalogDemodType)targetVal.Value;
			using (new NoRestartChangeGroup(this)) {
				switch (demodType) {
					// The other two are cleared before the selected one is set, so at no point are
					// two of them true together.
					case AnalogDemodType.AM: isFM.Value = false; isPM.Value = false; isAM.Value = true; break;
					case AnalogDemodType.FM: isPM.Value = false; isAM.Value = false; isFM.Value = true; break;
					case AnalogDemodType.PM: isAM.Value = false; isFM.Value = false; isPM.Value = true; break;
					default: break;
				}
			}

			// One restart follows the grouped change, since the group itself suppresses restarts.
			if (Measurement != null && Measurement is VsaMeasurementBase) {
				(Measurement as VsaMeasurementBase).AbortAndRestart();
			}
		}
	}
	#endregion
}
