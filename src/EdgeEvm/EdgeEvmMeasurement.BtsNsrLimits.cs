/*
 * Registers remote commands and queries that set and read the BTS normal and extreme limits for
 * RMS EVM and for RMS and peak phase error. Each command and query routes to a handler that writes
 * or reads a data dictionary entry. Every registration builds its command and its query from
 * separate parameter objects, wraps them in a node, and hangs the node under a branch found by
 * path. EVM handlers pass the modulation scheme and limit to EdgeEvmUtilities. Phase-error
 * handlers accept only GMSK and keep one value per condition and statistic under a fixed key. Any
 * other scheme is reported through postIllegalParamVal, and the getters then return 0.
 */
using BriroDor.Dsp;
using BriroDor.Graph;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Instrument;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.NativeMemory.Arrays;
using BriroDor.Application;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.EdgeEvm {
    public partial class EdgeEvmMeasurement : MeasurementBase {
        #region Extreme / Nominal Normal BTS NSR Limits ScpiNodes to AddBtsNormalNsrCommands & AddBtsExtremeNsrCommands
        /// <summary>
        /// This registers setter/query pairs under the BTS normal-condition limit branch. The RMS
        /// EVM node goes under ...:REVM. The RMS and peak phase-error nodes go under the NORMal
        /// node itself as RPERror and PPERror. FindNode must find both parent paths, so this has to
        /// run after the tree has those nodes.
        /// </summary>
        private void AddBtsNormalNsrCommands(ScpiTree theTree) {
            // The path is built with this measurement's ScpiName spliced in after :CALCulate:, so
            // the branch looked up belongs to this measurement.
            ScpiNode limitNormalReVmNode = theTree.FindNode(":CALCulate:" + this.ScpiName + ":LIMit:BTS:NORMal:REVM");
            // The command and the query each get their own parameter instances. Sharing one
            // DataElement between the set and the query would let one overwrite the other's parsed
            // arguments.
            EnumParameter modSchemeParamNormalBtsRateNormal = new EnumParameter(new EnumDataElement(GsmModSchemeType.Edge_8psk));
            // -200 is only the initial content of the parsed-value element. The limit actually in
            // force lives in the data dictionary.
            DecimalNumericParameter limitParamNormalBtsRateNormal = new DecimalNumericParameter(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            // The typed delegate fixes what the command action passes to the handler: a scheme,
            // then a limit.
            SetBtsNormalNsrRmsEvmLimitDelegate setBtsNormalNsrRmsEvmmLimit = new SetBtsNormalNsrRmsEvmLimitDelegate(SetBtsNormalNsrRmsEvmLimit);
            // The null leaves the second action slot unset. The data elements are passed in
            // delegate argument order: modulation scheme first, then the limit.
            CommandUIAction setNormalReVmCommand = new CommandUIAction(setBtsNormalNsrRmsEvmmLimit, null, modSchemeParamNormalBtsRateNormal.DataElement, limitParamNormalBtsRateNormal.DataElement);
            // This array sets the order in which a command's arguments are parsed, and it must
            // match the data element order given to the action above.
            ScpiCommand setNormalReVmScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamNormalBtsRateNormal, limitParamNormalBtsRateNormal }, setNormalReVmCommand);

            // These are fresh instances for the query side, with the same 8PSK and -200 starting
            // values as the command.
            EnumParameter modSchemeParamNormalBtsRateNormalQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Edge_8psk));
            DecimalNumericParameter limitParamNormalBtsRateNormalQuery = new DecimalNumericParameter(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            // Binds the query to the normal EVM getter, which takes only the scheme and returns
            // the limit.
            GetBtsNormalNsrRmsEvmLimitDelegate getBtsNormalNsrRmsEvmmLimit = new GetBtsNormalNsrRmsEvmLimitDelegate(GetBtsNormalNsrRmsEvmLimit);
            // For a query the result element comes first, followed by the input elements. This is
            // the reverse of the command's parameter order.
            QueryUIAction getNormalReVmQuery = new QueryUIAction(getBtsNormalNsrRmsEvmmLimit, limitParamNormalBtsRateNormalQuery.DataElement, modSchemeParamNormalBtsRateNormalQuery.DataElement);
            // Only the modulation scheme is a query argument. The limit parameter is the response
            // format.
            ScpiQuery getNormalReVmScpiQuery = new ScpiQuery(new[] { modSchemeParamNormalBtsRateNormalQuery }, getNormalReVmQuery, limitParamNormalBtsRateNormalQuery);

            // The same mnemonic, NSRate, is used under both NORMal:REVM and EXTReme:REVM. These
            // branches are told apart only by their parent node.
            ScpiNode scpiLimitBtsNormalNsrReVmNode = new ScpiNode("NSRate", setNormalReVmScpiCommand, getNormalReVmScpiQuery);
            // With this node attached, the command path ends in ...:LIMit:BTS:NORMal:REVM:NSRate.
            limitNormalReVmNode.AddChild(scpiLimitBtsNormalNsrReVmNode);

            // The phase-error nodes are attached one level higher than the EVM node, directly
            // under NORMal, not under REVM.
            ScpiNode limitNormalNsrNode = theTree.FindNode(":CALCulate:" + this.ScpiName + ":LIMit:BTS:NORMal");

            // The default scheme is GMSK here because the phase-error handlers below accept only
            // GMSK. Setting an 8PSK default would make a bare command fail.
            EnumParameter modSchemeParamNormalBtsRateGmsk = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            // 5 is just the initial parse value, as with the EVM parameter above.
            DecimalNumericParameter limitParamNormalBtsRateGmsk = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            // Binds the RMS phase-error setter, whose arguments follow the same scheme-then-limit
            // order as the EVM setter.
            SetBtsNormalNsrRmsPhaseErrLimitDelegate setBtsNormalNsrRmsPhaseErrLimit = new SetBtsNormalNsrRmsPhaseErrLimitDelegate(SetBtsNormalNsrRmsPhaseErrLimit);
            CommandUIAction setNormalNsrRmsPhaseErrCommand = new CommandUIAction(setBtsNormalNsrRmsPhaseErrLimit, null, modSchemeParamNormalBtsRateGmsk.DataElement, limitParamNormalBtsRateGmsk.DataElement);
            // The argument order matches the action's data elements: scheme, then limit.
            ScpiCommand setNormalNsrRmsPhaseErrScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamNormalBtsRateGmsk, limitParamNormalBtsRateGmsk }, setNormalNsrRmsPhaseErrCommand);

            // The query side again gets its own scheme and limit objects, both starting at GMSK
            // and 5.
            EnumParameter modSchemeParamNormalBtsRateGmskQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamNormalNsrRmsPhaseErrQuery = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            GetBtsNormalNsrRmsPhaseErrLimitDelegate getBtsNormalNsrRmsPhaseErrLimit = new GetBtsNormalNsrRmsPhaseErrLimitDelegate(GetBtsNormalNsrRmsPhaseErrLimit);
            // As with EVM, the limit element is the result and comes before the scheme element.
            QueryUIAction getBtsNormalNsrRmsPhaseErrQuery = new QueryUIAction(getBtsNormalNsrRmsPhaseErrLimit, limitParamNormalNsrRmsPhaseErrQuery.DataElement, modSchemeParamNormalBtsRateGmskQuery.DataElement);
            ScpiQuery getBtsNormalNsrRmsPhaseErrScpiQuery = new ScpiQuery(new[] { modSchemeParamNormalBtsRateGmskQuery }, getBtsNormalNsrRmsPhaseErrQuery, limitParamNormalNsrRmsPhaseErrQuery);

            // The RMS phase-error command therefore lands at ...:LIMit:BTS:NORMal:RPERror.
            ScpiNode scpiLimitBtsNormalNsrRmsPhaseErrNode = new ScpiNode("RPERror", setNormalNsrRmsPhaseErrScpiCommand, getBtsNormalNsrRmsPhaseErrScpiQuery);
            limitNormalNsrNode.AddChild(scpiLimitBtsNormalNsrRmsPhaseErrNode);

            // Peak phase error gets its own four parameter objects, laid out exactly like the RMS
            // block above.
            EnumParameter modSchemeParamBtsNormalNsrPeakPhaseErrRateGmsk = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamNormalNsrPeakPhaseErr = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            SetBtsNormalNsrPeakPhaseErrLimitDelegate setBtsNormalNsrPeakPhaseErrLimit = new SetBtsNormalNsrPeakPhaseErrLimitDelegate(SetBtsNormalNsrPeakPhaseErrLimit);
            CommandUIAction setBtsNormalNsrPeakPhaseErrCommand = new CommandUIAction(setBtsNormalNsrPeakPhaseErrLimit, null, modSchemeParamBtsNormalNsrPeakPhaseErrRateGmsk.DataElement, limitParamNormalNsrPeakPhaseErr.DataElement);
            ScpiCommand setBtsNormalNsrPeakPhaseErrScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamBtsNormalNsrPeakPhaseErrRateGmsk, limitParamNormalNsrPeakPhaseErr }, setBtsNormalNsrPeakPhaseErrCommand);

            EnumParameter modSchemeParamNsrPeakPhaseErrRateGmskQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamNormalNsrPeakPhaseErrQuery = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            GetBtsNormalNsrPeakPhaseErrLimitDelegate getBtsNormalNsrPeakPhaseErrLimit = new GetBtsNormalNsrPeakPhaseErrLimitDelegate(GetBtsNormalNsrPeakPhaseErrLimit);
            QueryUIAction getBtsNormalNsrPeakPhaseErrQuery = new QueryUIAction(getBtsNormalNsrPeakPhaseErrLimit, limitParamNormalNsrPeakPhaseErrQuery.DataElement, modSchemeParamNsrPeakPhaseErrRateGmskQuery.DataElement);
            ScpiQuery getBtsNormalNsrPeakPhaseErrScpiQuery = new ScpiQuery(new[] { modSchemeParamNsrPeakPhaseErrRateGmskQuery }, getBtsNormalNsrPeakPhaseErrQuery, limitParamNormalNsrPeakPhaseErrQuery);

            // PPERror sits beside RPERror under NORMal, and both route to the GMSK-only handlers
            // below.
            ScpiNode scpiLimitBtsNormalNsrPeakPhaseErrNode = new ScpiNode("PPERror", setBtsNormalNsrPeakPhaseErrScpiCommand, getBtsNormalNsrPeakPhaseErrScpiQuery);
            limitNormalNsrNode.AddChild(scpiLimitBtsNormalNsrPeakPhaseErrNode);
        }

        /// <summary>
        /// Hands the scheme, limit and this measurement's data dictionary to EdgeEvmUtilities, with
        /// no scheme check in this method.
        /// </summary>
        private void SetBtsNormalNsrRmsEvmLimit(GsmModSchemeType modScheme, double limit) {
            EdgeEvmUtilities.SetBtsNormalNsrRmsEvmLimit(modScheme, limit, DataDictionary);
        }

        /// <summary>
        /// Returns whatever EdgeEvmUtilities reads for the scheme from this measurement's data
        /// dictionary.
        /// </summary>
        private double GetBtsNormalNsrRmsEvmLimit(GsmModSchemeType modScheme) {
            return EdgeEvmUtilities.GetBtsNormalNsrRmsEvmLimit(modScheme, DataDictionary);
        }

        /// <summary>
        /// Only GMSK has a stored normal RMS phase-error limit, and the value is written as given
        /// with no range check in this method.
        /// </summary>
        private void SetBtsNormalNsrRmsPhaseErrLimit(GsmModSchemeType modScheme, double limit) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    // This key holds the single normal RMS value. The extreme handler uses a
                    // different key, so the two limits are stored apart.
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrRmsBtsNormalGmsk");
                    dataDictionaryParam.Value = limit;
                    break;
                default:
                    // Any other scheme, such as the 8PSK default of the EVM nodes, is reported as
                    // an illegal parameter value and nothing is stored.
                    postIllegalParamVal(modScheme);
                    break;
            }
        }

        /// <summary>
        /// Returns the stored GMSK value; any other scheme reports the error and falls through to
        /// the return below.
        /// </summary>
        private double GetBtsNormalNsrRmsPhaseErrLimit(GsmModSchemeType modScheme) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrRmsBtsNormalGmsk");
                    return dataDictionaryParam.Value;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            // This is reached only after the illegal-value report, so a query with a non-GMSK
            // scheme answers 0 rather than a stored limit.
            return 0d;
        }

        /// <summary>
        /// Same shape as the RMS setter but writes the peak key, so the RMS and peak limits are set
        /// separately.
        /// </summary>
        private void SetBtsNormalNsrPeakPhaseErrLimit(GsmModSchemeType modScheme, double limit) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    // The normal peak key is distinct from both RMS keys and from the extreme peak
                    // key.
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrPeakBtsNormalGmsk");
                    dataDictionaryParam.Value = limit;
                    break;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
        }

        /// <summary>
        /// Reads the normal peak key for GMSK and otherwise reports the error and returns 0,
        /// mirroring the RMS getter.
        /// </summary>
        private double GetBtsNormalNsrPeakPhaseErrLimit(GsmModSchemeType modScheme) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrPeakBtsNormalGmsk");
                    return dataDictionaryParam.Value;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            return 0d;
        }

        /// <summary>
        /// This mirrors AddBtsNormalNsrCommands for extreme conditions. Keep the two methods in
        /// step: the node names and parameter defaults match, and only the parent paths and
        /// handlers differ.
        /// </summary>
        private void AddBtsExtremeNsrCommands(ScpiTree theTree) {
            // Finds the EXTReme:REVM branch, which must already exist in the tree just as
            // NORMal:REVM must for the normal method.
            ScpiNode limitExtremeReVmNode = theTree.FindNode(":CALCulate:" + this.ScpiName + ":LIMit:BTS:EXTReme:REVM");
            EnumParameter modSchemeParamExtremeBtsRateNormal = new EnumParameter(new EnumDataElement(GsmModSchemeType.Edge_8psk));
            DecimalNumericParameter limitParamExtremeBtsRateNormal = new DecimalNumericParameter(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            // Binds the extreme EVM handlers. Swapping in a normal delegate here would route
            // extreme commands to the normal limits.
            SetBtsExtremeNsrRmsEvmLimitDelegate setBtsExtremeNsrRmsEvmmLimit = new SetBtsExtremeNsrRmsEvmLimitDelegate(SetBtsExtremeNsrRmsEvmLimit);
            CommandUIAction setExtremeReVmCommand = new CommandUIAction(setBtsExtremeNsrRmsEvmmLimit, null, modSchemeParamExtremeBtsRateNormal.DataElement, limitParamExtremeBtsRateNormal.DataElement);
            // Parameter order again follows the action's data elements: scheme, then limit.
            ScpiCommand setExtremeReVmScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamExtremeBtsRateNormal, limitParamExtremeBtsRateNormal }, setExtremeReVmCommand);

            EnumParameter modSchemeParamExtremeBtsRateNormalQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Edge_8psk));
            DecimalNumericParameter limitParamExtremeBtsRateNormalQuery = new DecimalNumericParameter(new DoubleDataElement(-200, AccuracyFactory.Fixed(10)));
            GetBtsExtremeNsrRmsEvmLimitDelegate getBtsExtremeNsrRmsEvmmLimit = new GetBtsExtremeNsrRmsEvmLimitDelegate(GetBtsExtremeNsrRmsEvmLimit);
            // As on the normal side, the query action takes the result element first and then the
            // scheme element.
            QueryUIAction getExtremeReVmQuery = new QueryUIAction(getBtsExtremeNsrRmsEvmmLimit, limitParamExtremeBtsRateNormalQuery.DataElement, modSchemeParamExtremeBtsRateNormalQuery.DataElement);
            ScpiQuery getExtremeReVmScpiQuery = new ScpiQuery(new[] { modSchemeParamExtremeBtsRateNormalQuery }, getExtremeReVmQuery, limitParamExtremeBtsRateNormalQuery);

            ScpiNode scpiLimitBtsExtremeNsrReVmNode = new ScpiNode("NSRate", setExtremeReVmScpiCommand, getExtremeReVmScpiQuery);
            // The resulting path is ...:LIMit:BTS:EXTReme:REVM:NSRate.
            limitExtremeReVmNode.AddChild(scpiLimitBtsExtremeNsrReVmNode);

            // The extreme phase-error nodes hang directly off EXTReme, in the same way as under
            // NORMal.
            ScpiNode limitExtremeNsrNode = theTree.FindNode(":CALCulate:" + this.ScpiName + ":LIMit:BTS:EXTReme");

            // The GMSK default is used again because the extreme phase-error handlers also reject
            // every other scheme.
            EnumParameter modSchemeParamExtremeBtsRateGmsk = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamExtremeBtsRateGmsk = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            // Binds the extreme RMS phase-error setter, which writes its own key rather than the
            // normal one.
            SetBtsExtremeNsrRmsPhaseErrLimitDelegate setBtsExtremeNsrRmsPhaseErrLimit = new SetBtsExtremeNsrRmsPhaseErrLimitDelegate(SetBtsExtremeNsrRmsPhaseErrLimit);
            CommandUIAction setExtremeNsrRmsPhaseErrCommand = new CommandUIAction(setBtsExtremeNsrRmsPhaseErrLimit, null, modSchemeParamExtremeBtsRateGmsk.DataElement, limitParamExtremeBtsRateGmsk.DataElement);
            ScpiCommand setExtremeNsrRmsPhaseErrScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamExtremeBtsRateGmsk, limitParamExtremeBtsRateGmsk }, setExtremeNsrRmsPhaseErrCommand);

            EnumParameter modSchemeParamExtremeBtsRateGmskQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamExtremeNsrRmsPhaseErrQuery = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            // Binds the extreme RMS getter, so the query reads back the value the extreme command
            // stored.
            GetBtsExtremeNsrRmsPhaseErrLimitDelegate getBtsExtremeNsrRmsPhaseErrLimit = new GetBtsExtremeNsrRmsPhaseErrLimitDelegate(GetBtsExtremeNsrRmsPhaseErrLimit);
            QueryUIAction getBtsExtremeNsrRmsPhaseErrQuery = new QueryUIAction(getBtsExtremeNsrRmsPhaseErrLimit, limitParamExtremeNsrRmsPhaseErrQuery.DataElement, modSchemeParamExtremeBtsRateGmskQuery.DataElement);
            ScpiQuery getBtsExtremeNsrRmsPhaseErrScpiQuery = new ScpiQuery(new[] { modSchemeParamExtremeBtsRateGmskQuery }, getBtsExtremeNsrRmsPhaseErrQuery, limitParamExtremeNsrRmsPhaseErrQuery);

            // The resulting path is ...:LIMit:BTS:EXTReme:RPERror.
            ScpiNode scpiLimitBtsExtremeNsrRmsPhaseErrNode = new ScpiNode("RPERror", setExtremeNsrRmsPhaseErrScpiCommand, getBtsExtremeNsrRmsPhaseErrScpiQuery);
            limitExtremeNsrNode.AddChild(scpiLimitBtsExtremeNsrRmsPhaseErrNode);

            // The peak phase-error block repeats the RMS layout with new objects and the extreme
            // peak handlers.
            EnumParameter modSchemeParamBtsExtremeNsrPeakPhaseErrRateGmsk = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamExtremeNsrPeakPhaseErr = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            SetBtsExtremeNsrPeakPhaseErrLimitDelegate setBtsExtremeNsrPeakPhaseErrLimit = new SetBtsExtremeNsrPeakPhaseErrLimitDelegate(SetBtsExtremeNsrPeakPhaseErrLimit);
            CommandUIAction setBtsExtremeNsrPeakPhaseErrCommand = new CommandUIAction(setBtsExtremeNsrPeakPhaseErrLimit, null, modSchemeParamBtsExtremeNsrPeakPhaseErrRateGmsk.DataElement, limitParamExtremeNsrPeakPhaseErr.DataElement);
            ScpiCommand setBtsExtremeNsrPeakPhaseErrScpiCommand = new ScpiCommand(new ScpiParameter[] { modSchemeParamBtsExtremeNsrPeakPhaseErrRateGmsk, limitParamExtremeNsrPeakPhaseErr }, setBtsExtremeNsrPeakPhaseErrCommand);

            EnumParameter modSchemeParamNsrPeakPhaseErrRateGmskQuery = new EnumParameter(new EnumDataElement(GsmModSchemeType.Gmsk));
            DecimalNumericParameter limitParamExtremeNsrPeakPhaseErrQuery = new DecimalNumericParameter(new DoubleDataElement(5, AccuracyFactory.Fixed(10)));
            GetBtsExtremeNsrPeakPhaseErrLimitDelegate getBtsExtremeNsrPeakPhaseErrLimit = new GetBtsExtremeNsrPeakPhaseErrLimitDelegate(GetBtsExtremeNsrPeakPhaseErrLimit);
            QueryUIAction getBtsExtremeNsrPeakPhaseErrQuery = new QueryUIAction(getBtsExtremeNsrPeakPhaseErrLimit, limitParamExtremeNsrPeakPhaseErrQuery.DataElement, modSchemeParamNsrPeakPhaseErrRateGmskQuery.DataElement);
            ScpiQuery getBtsExtremeNsrPeakPhaseErrScpiQuery = new ScpiQuery(new[] { modSchemeParamNsrPeakPhaseErrRateGmskQuery }, getBtsExtremeNsrPeakPhaseErrQuery, limitParamExtremeNsrPeakPhaseErrQuery);

            // The resulting path is ...:LIMit:BTS:EXTReme:PPERror.
            ScpiNode scpiLimitBtsExtremeNsrPeakPhaseErrNode = new ScpiNode("PPERror", setBtsExtremeNsrPeakPhaseErrScpiCommand, getBtsExtremeNsrPeakPhaseErrScpiQuery);
            limitExtremeNsrNode.AddChild(scpiLimitBtsExtremeNsrPeakPhaseErrNode);
        }

        /// <summary>
        /// Hands the scheme, limit and data dictionary to EdgeEvmUtilities' extreme setter, with no
        /// scheme check in this method.
        /// </summary>
        private void SetBtsExtremeNsrRmsEvmLimit(GsmModSchemeType modScheme, double limit) {
            EdgeEvmUtilities.SetBtsExtremeNsrRmsEvmLimit(modScheme, limit, DataDictionary);
        }

        /// <summary>
        /// Returns the value EdgeEvmUtilities reads for the scheme under the extreme condition.
        /// </summary>
        private double GetBtsExtremeNsrRmsEvmLimit(GsmModSchemeType modScheme) {
            return EdgeEvmUtilities.GetBtsExtremeNsrRmsEvmLimit(modScheme, DataDictionary);
        }

        /// <summary>
        /// Writes the extreme RMS key, which differs from the normal RMS key, so setting one
        /// condition never changes the other here.
        /// </summary>
        private void SetBtsExtremeNsrRmsPhaseErrLimit(GsmModSchemeType modScheme, double limit) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrRmsBtsExtremeGmsk");
                    dataDictionaryParam.Value = limit;
                    break;
                default:
                    // A non-GMSK scheme is reported and leaves the stored extreme limit as it was.
                    postIllegalParamVal(modScheme);
                    break;
            }
        }

        /// <summary>
        /// Reads the extreme RMS key for GMSK only.
        /// </summary>
        private double GetBtsExtremeNsrRmsPhaseErrLimit(GsmModSchemeType modScheme) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrRmsBtsExtremeGmsk");
                    return dataDictionaryParam.Value;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            // A non-GMSK query answers 0 after the error has been posted.
            return 0d;
        }

        /// <summary>
        /// Writes the extreme peak key for GMSK, independent of the extreme RMS key.
        /// </summary>
        private void SetBtsExtremeNsrPeakPhaseErrLimit(GsmModSchemeType modScheme, double limit) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrPeakBtsExtremeGmsk");
                    dataDictionaryParam.Value = limit;
                    break;
                default:
                    // Any other scheme is reported and nothing is stored.
                    postIllegalParamVal(modScheme);
                    break;
            }
        }

        /// <summary>
        /// Reads the extreme peak key for GMSK only.
        /// </summary>
        private double GetBtsExtremeNsrPeakPhaseErrLimit(GsmModSchemeType modScheme) {
            switch (modScheme) {
                case GsmModSchemeType.Gmsk:
                    IDoubleParameter dataDictionaryParam = DataDictionary.SafeGet<IDoubleParameter>("LimitPhaseErrPeakBtsExtremeGmsk");
                    return dataDictionaryParam.Value;
                default:
                    postIllegalParamVal(modScheme);
                    break;
            }
            // Reached only after the illegal-value report, so the caller receives 0.
            return 0d;
        }

        #endregion
    }
}
