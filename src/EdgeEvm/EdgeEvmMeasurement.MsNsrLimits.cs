/*
 * Registers SCPI set and query commands for the mobile-station NSR limits under normal and extreme
 * conditions. These cover RMS EVM for 16QAM and 32QAM, and RMS and peak phase error for GMSK. Each
 * registration pairs a CommandUIAction, which calls a setter, with a QueryUIAction, which calls a
 * getter, and hangs both on one named ScpiNode. The setters and getters read or write named double
 * parameters fetched from DataDictionary through SafeGet. A modulation a limit does not support is
 * passed to postIllegalParamVal, and the getters then return 0.
 */
using BriroDor.Application;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.EdgeEvm {
	public partial class EdgeEvmMeasurement : MeasurementBase {
		/// <summary>
		/// Adds three children to the tree, each answering both a set and a query. NSRate goes
		/// under :CALCulate:&lt;ScpiName&gt;:LIMit:MS:NORMal:REVM, and RPERror and PPERror go under
		/// the :NORMal node itself. AddChild is called on the found node, so the parent paths must
		/// already be in the tree.
		/// </summary>
		private void AddMsNormalNsrCommands(ScpiTree theTree) {
			var node = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:NORMal:REVM");
			{
				// The modulation and limit data elements are handed to CommandUIAction in the
				// order (modScheme, limit), matching the setter's parameter order.
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Qam16));
				var limit = new DecimalNumericParameter (new DoubleDataElement (-200.0, AccuracyFactory.Fixed (10)));
				SetMsNormalNsrRmsEvmLimitDelegate setDel = SetMsNormalNsrRmsEvmLimit;
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Qam16));
				limit = new DecimalNumericParameter (new DoubleDataElement (-200.0, AccuracyFactory.Fixed (10)));
				GetMsNormalNsrRmsEvmLimitDelegate getDel = GetMsNormalNsrRmsEvmLimit;
				// The limit element is given first as the place for the getter's result, and
				// modScheme is the input. ScpiQuery then lists modScheme as its argument and limit
				// as its response.
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				// One node name carries both forms, so NSRate with arguments sets the limit and
				// NSRate? with a modulation reads it back.
				var setGetNode = new ScpiNode ("NSRate", setCommand, getQuery);
				node.AddChild (setGetNode);
			}
			{
				// define our CommandUIAction and ScpiCommand
				ScpiNode node2 = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:NORMal");
				// Phase-error limits default to GMSK and 5.0, unlike the EVM limit's 16QAM and
				// -200.0 defaults.
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				var limit = new DecimalNumericParameter (new DoubleDataElement (5.0, AccuracyFactory.Fixed (10)));
				SetMsNormalNsrRmsPhaseErrLimitDelegate setDel = SetMsNormalNsrRmsPhaseErrLimit;
				// Set
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				limit = new DecimalNumericParameter (new DoubleDataElement (5.0, AccuracyFactory.Fixed (10)));
				// Get
				GetMsNormalNsrRmsPhaseErrLimitDelegate getDel = GetMsNormalNsrRmsPhaseErrLimit;
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				// RPERror sits directly under :LIMit:MS:NORMal, next to REVM rather than beneath
				// it.
				var setGetNode = new ScpiNode ("RPERror", setCommand, getQuery);
				node2.AddChild (setGetNode);
			}
			{
				// The same parent node is looked up again, because each block keeps its own
				// locals.
				ScpiNode node2 = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:NORMal");
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				var limit = new DecimalNumericParameter (new DoubleDataElement (5.0, AccuracyFactory.Fixed (10)));
				SetMsNormalNsrPeakPhaseErrLimitDelegate setDel = SetMsNormalNsrPeakPhaseErrLimit;
				// Set
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				limit = new DecimalNumericParameter (new DoubleDataElement (5.0, AccuracyFactory.Fixed (10)));
				// Get
				GetMsNormalNsrPeakPhaseErrLimitDelegate getDel = GetMsNormalNsrPeakPhaseErrLimit;
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				var setGetNode = new ScpiNode ("PPERror", setCommand, getQuery);
				node2.AddChild (setGetNode);
			}
		}

		/// <summary>
		/// Both QAM parameters are fetched before the switch, whichever branch runs. For example,
		/// Qam32 with -25.0 writes -25.0 to LimitEvmRmsMsNormalNsrQam32 and leaves the 16QAM entry
		/// unchanged. Any other modulation, such as GMSK, stores nothing and is reported through
		/// postIllegalParamVal.
		/// </summary>
		private void SetMsNormalNsrRmsEvmLimit (GsmModSchemeType modScheme, double limit) {
			var LimitEvmRmsNsrQam16 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsNormalNsrQam16");

			var LimitEvmRmsNsrQam32 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsNormalNsrQam32");

			switch (modScheme) {
			case GsmModSchemeType.Qam16:
				LimitEvmRmsNsrQam16.Value = limit;
				break;
			case GsmModSchemeType.Qam32:
				LimitEvmRmsNsrQam32.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}

		}

		/// <summary>
		/// Mirrors the setter, returning the stored Value for 16QAM or 32QAM. For any other
		/// modulation it posts the illegal-value report and returns 0, so the caller gets 0 rather
		/// than an exception from this method.
		/// </summary>
		private double GetMsNormalNsrRmsEvmLimit (GsmModSchemeType modScheme) {
			var LimitEvmRmsNsrQam16 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsNormalNsrQam16");

			var LimitEvmRmsNsrQam32 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsNormalNsrQam32");

			switch (modScheme) {
			case GsmModSchemeType.Qam16:
				return LimitEvmRmsNsrQam16.Value;

			case GsmModSchemeType.Qam32:
				return LimitEvmRmsNsrQam32.Value;

			default:
				postIllegalParamVal (modScheme);
				return 0;
			}

		}

		/// <summary>
		/// Only GMSK is accepted, and the dictionary lookup happens inside that case, so rejected
		/// modulations touch no parameter.
		/// </summary>
		private void SetMsNormalNsrRmsPhaseErrLimit (GsmModSchemeType modScheme, double limit) {


			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrRmsGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrRmsMsNormalGmsk");
				limitPhaseErrRmsGmsk.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}

		}

		/// <summary>
		/// Reads LimitPhaseErrRmsMsNormalGmsk for GMSK. For other schemes it posts the error and
		/// yields 0.
		/// </summary>
		private double GetMsNormalNsrRmsPhaseErrLimit (GsmModSchemeType modScheme) {
			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrRmsGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrRmsMsNormalGmsk");
				return limitPhaseErrRmsGmsk.Value;

			default:
				postIllegalParamVal (modScheme);
				return 0;
			}

		}

		/// <summary>
		/// Writes the normal-condition peak phase-error limit. This is a separate dictionary entry
		/// from the RMS one, so setting RPERror never changes PPERror.
		/// </summary>
		private void SetMsNormalNsrPeakPhaseErrLimit (GsmModSchemeType modScheme, double limit) {


			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrPeakGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrPeakMsNormalGmsk");
				limitPhaseErrPeakGmsk.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}

		}

		/// <summary>
		/// Unlike the RMS getter, the default case breaks out of the switch and reaches the
		/// trailing return 0. The caller sees the same result, 0 after the error report.
		/// </summary>
		private double GetMsNormalNsrPeakPhaseErrLimit (GsmModSchemeType modScheme) {
			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrPeakGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrPeakMsNormalGmsk");
				return limitPhaseErrPeakGmsk.Value;

			default:
				postIllegalParamVal (modScheme);
				break;
			}

			return 0;
		}

		/// <summary>
		/// Builds the same three commands as the normal-condition registration, but under
		/// :LIMit:MS:EXTReme. Each delegate points at the extreme-condition setters and getters,
		/// which use the Extreme-named dictionary entries.
		/// </summary>
		private void AddMsExtremeNsrCommands(ScpiTree theTree) {
			var node = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:EXTReme:REVM");
			{
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Qam16));
				var limit = new DecimalNumericParameter (new DoubleDataElement (-200.0, AccuracyFactory.Fixed (10)));
				SetMsExtremeNsrRmsEvmLimitDelegate setDel = SetMsExtremeNsrRmsEvmLimit;
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Qam16));
				limit = new DecimalNumericParameter (new DoubleDataElement (-200.0, AccuracyFactory.Fixed (10)));
				GetMsExtremeNsrRmsEvmLimitDelegate getDel = GetMsExtremeNsrRmsEvmLimit;
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				var setGetNode = new ScpiNode ("NSRate", setCommand, getQuery);
				node.AddChild (setGetNode);
			}
			{
				// define our CommandUIAction and ScpiCommand
				ScpiNode node2 = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:EXTReme");
				// The integer 5 converts to the double 5.0, giving the same default as the
				// normal-condition phase-error limits.
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				var limit = new DecimalNumericParameter (new DoubleDataElement (5, AccuracyFactory.Fixed (10)));
				SetMsExtremeNsrRmsPhaseErrLimitDelegate setDel = SetMsExtremeNsrRmsPhaseErrLimit;
				// Set
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				limit = new DecimalNumericParameter (new DoubleDataElement (5, AccuracyFactory.Fixed (10)));
				// Get
				GetMsExtremeNsrRmsPhaseErrLimitDelegate getDel = GetMsExtremeNsrRmsPhaseErrLimit;
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				// RPERror here is a child of :EXTReme, so its full path differs from the
				// normal-condition command only in that segment.
				var setGetNode = new ScpiNode ("RPERror", setCommand, getQuery);
				node2.AddChild (setGetNode);
			}
			{
				// The :EXTReme node is looked up again for the peak phase-error command, which is
				// added beside RPERror.
				ScpiNode node2 = theTree.FindNode(":CALCulate:" + ScpiName + ":LIMit:MS:EXTReme");
				var modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				var limit = new DecimalNumericParameter (new DoubleDataElement (5, AccuracyFactory.Fixed (10)));
				SetMsExtremeNsrPeakPhaseErrLimitDelegate setDel = SetMsExtremeNsrPeakPhaseErrLimit;
				// Set
				var setter = new CommandUIAction (setDel, null, modScheme.DataElement, limit.DataElement);
				var setCommand = new ScpiCommand (new ScpiParameter[] { modScheme, limit }, setter);
				//% Retrieve the limit for a specified modulation.
				modScheme = new EnumParameter (new EnumDataElement (GsmModSchemeType.Gmsk));
				limit = new DecimalNumericParameter (new DoubleDataElement (5, AccuracyFactory.Fixed (10)));
				GetMsExtremeNsrPeakPhaseErrLimitDelegate getDel = GetMsExtremeNsrPeakPhaseErrLimit;
				var getter = new QueryUIAction (getDel, limit.DataElement, modScheme.DataElement);
				var getQuery = new ScpiQuery (new[] { modScheme }, getter, new[] { limit });
				// PPERror completes the extreme set, with three children added per registration
				// method, matching the normal-condition layout.
				var setGetNode = new ScpiNode ("PPERror", setCommand, getQuery);
				node2.AddChild (setGetNode);
			}

		}

		/// <summary>
		/// Same dispatch as the normal-condition EVM setter, but it writes
		/// LimitEvmRmsMsExtremeNsrQam16 or LimitEvmRmsMsExtremeNsrQam32. Non-QAM schemes store
		/// nothing and are reported.
		/// </summary>
		private void SetMsExtremeNsrRmsEvmLimit (GsmModSchemeType modScheme, double limit) {
			var LimitEvmRmsNsrQam16 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsExtremeNsrQam16");

			var LimitEvmRmsNsrQam32 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsExtremeNsrQam32");

			switch (modScheme) {
			case GsmModSchemeType.Qam16:
				LimitEvmRmsNsrQam16.Value = limit;
				break;
			case GsmModSchemeType.Qam32:
				LimitEvmRmsNsrQam32.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}
		}

		/// <summary>
		/// Returns the extreme-condition 16QAM or 32QAM limit. Any other scheme is reported and
		/// returns 0.
		/// </summary>
		private double GetMsExtremeNsrRmsEvmLimit (GsmModSchemeType modScheme) {
			var LimitEvmRmsNsrQam16 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsExtremeNsrQam16");

			var LimitEvmRmsNsrQam32 = DataDictionary.SafeGet<IDoubleParameter> ("LimitEvmRmsMsExtremeNsrQam32");

			switch (modScheme) {
			case GsmModSchemeType.Qam16:
				return LimitEvmRmsNsrQam16.Value;

			case GsmModSchemeType.Qam32:
				return LimitEvmRmsNsrQam32.Value;

			default:
				postIllegalParamVal (modScheme);
				return 0;
			}
		}

		/// <summary>
		/// Accepts only GMSK and writes LimitPhaseErrRmsMsExtremeGmsk. Other modulations are
		/// reported and nothing is stored.
		/// </summary>
		private void SetMsExtremeNsrRmsPhaseErrLimit (GsmModSchemeType modScheme, double limit) {


			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrRmsGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrRmsMsExtremeGmsk");
				limitPhaseErrRmsGmsk.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}

		}

		/// <summary>
		/// For GMSK it returns the extreme RMS phase-error value. Otherwise it reports the
		/// modulation and returns 0.
		/// </summary>
		private double GetMsExtremeNsrRmsPhaseErrLimit (GsmModSchemeType modScheme) {
			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrRmsGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrRmsMsExtremeGmsk");
				return limitPhaseErrRmsGmsk.Value;

			default:
				postIllegalParamVal (modScheme);
				return 0;
			}

		}

		/// <summary>
		/// Writes LimitPhaseErrPeakMsExtremeGmsk for GMSK only, which keeps it separate from the
		/// extreme RMS phase-error entry.
		/// </summary>
		private void SetMsExtremeNsrPeakPhaseErrLimit (GsmModSchemeType modScheme, double limit) {


			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrPeakGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrPeakMsExtremeGmsk");
				limitPhaseErrPeakGmsk.Value = limit;
				break;
			default:
				postIllegalParamVal (modScheme);
				break;
			}

		}

		/// <summary>
		/// As in the normal-condition peak getter, a rejected scheme breaks out of the switch, and
		/// the final return 0 supplies the result after the report.
		/// </summary>
		private double GetMsExtremeNsrPeakPhaseErrLimit (GsmModSchemeType modScheme) {
			switch (modScheme) {
			case GsmModSchemeType.Gmsk:
				var limitPhaseErrPeakGmsk = DataDictionary.SafeGet<IDoubleParameter> ("LimitPhaseErrPeakMsExtremeGmsk");
				return limitPhaseErrPeakGmsk.Value;

			default:
				postIllegalParamVal (modScheme);
				break;
			}
			return 0;
		}
	}
}
