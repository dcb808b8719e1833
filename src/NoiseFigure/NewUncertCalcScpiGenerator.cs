/*
 * Adds two SCPI commands to a tree, and each one calls one update method of the uncertainty
 * calculator passed to the constructor. Generate wraps each method in an immediate action and maps
 * both actions to their command strings through one ScpiExtender. It then registers that extender
 * under the Noise Figure group with a name built from the data dictionary's name.
 */
using System;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Assets;


using BriroDor.PlatformDatabase;
using Keysight.SA.AppCommon;
using BriroDor.Graph.DrawEngine;


namespace BriroDor.Measurements.NoiseFigure
{
	public class NewUncertCalcScpiGenerator : NoiseFigureScpiGeneratorBase
	{
		private INFUncertCalculator m_Calculator;

		public NewUncertCalcScpiGenerator(IDataDictionary dic, INFUncertCalculator calculator)
			: base(dic)
		{
			m_Calculator = calculator;
		}

		#region NoiseFigureScpiGeneratorBase

		/// <summary>
		/// Each call builds new actions bound to the current m_Calculator, so the calculator must
		/// be set before Generate runs. A null calculator fails here, when its method is turned
		/// into a delegate.
		/// </summary>
		public override void Generate(ScpiTree tree)
		{
			ImmediateAction m_updateAtCenter = new ImmediateAction();
			ImmediateAction m_updateAtSelected = new ImmediateAction();

			m_updateAtCenter.CallbackDelegate = new Action(m_Calculator.UpdateAtCenterFreq);
			m_updateAtSelected.CallbackDelegate = new Action(m_Calculator.UpdateAtSelectedFreq);

			ScpiExtender extender = new ScpiExtender();

			SAScpiFactory scpiFactory = new SAScpiFactory()
			{
				ScpiTree = tree,
				GroupName = "Noise Figure",
			};

			extender.SetImmediateActionCommand(m_updateAtCenter, ":CALCulate:UNCertainty:PARameter:FREQuency:CENTer:UPDate");
			extender.SetImmediateActionCommand(m_updateAtSelected, ":CALCulate:UNCertainty:PARameter:FREQuency:SELected:UPDate");

			// The last argument joins the data dictionary's Name to the suffix with no separator
			// between them.
			ScpiUtil.AddScpiExtender(scpiFactory, extender, GetType().Name, m_Data.Name + "New Calculator SCPI");
		}
		#endregion

	}

}
