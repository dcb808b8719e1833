using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.GPSA;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.GPSA
{
    /// <summary>
    /// A subclass of <see cref="ScpiFactoryObject"/> used to represent the <i>:LIST:POWer</i> SCPI node.
    /// </summary>
    [DesignerCategory("")]
    public class ListPowerScpiNode : ScpiFactoryObject
    {
        #region Delegates
        /// <summary>
        /// Private form of the command callback that takes the parsed entries container. It is
        /// converted to the public list-power entries before the public delegate is called.
        /// </summary>
        private delegate void PrivateListPowerCommandDelegate(ListPowerParameter.ListPowerEntriesContainer listPowerEntriesContainer);
        /// <summary>
        /// Private form of the query callback. The returned ListValue becomes the query response.
        /// </summary>
        private delegate ListValue PrivateListPowerQueryDelegate(ListPowerParameter.ListPowerEntriesContainer listPowerEntriesContainer);
        #endregion

        private ListPowerCommandDelegate _ListPowerCommand;
        private ListPowerQueryDelegate _ListPowerQuery;

        #region OnCreateScpiCommand
        /// <summary>
        /// Called by the base class to create the required <see cref="ScpiCommand"/> for this node.
        /// </summary>
        /// <param name="numericSuffix">A value to be used by the SCPI infrastructure to compile the correct SCPI text for this node and suffix combination.</param>
        /// <returns>A <see cref="SAScpiCommand"/>.</returns>
        protected override SAScpiCommand OnCreateScpiCommand(SANumericSuffixDataElement numericSuffix)
        {
            // Create ScpiParameter that converts SA input argument into parameters that can be used.
            ListPowerParameter listPowerParameter = new ListPowerParameter();

            // Create UIAction that will be used to interact with the UI.
            CommandUIAction commandUIAction = new CommandUIAction(new PrivateListPowerCommandDelegate(PrivateListPowerCommand),
                null, listPowerParameter.DataElement);

            // Create SCPI command, using the ScpiParameter and UIAction created above.
            SAScpiCommand theCommand = new SAScpiCommand(new StringParameter(), listPowerParameter, commandUIAction);

            return theCommand;
        }
        #endregion

        #region OnCreateScpiQuery
        /// <summary>
        /// Called by the base class to create the required <see cref="ScpiQuery"/> for this node.
        /// </summary>
        /// <param name="numericSuffix">A value to be used by the SCPI infrastructure to compile the correct SCPI text for this node and suffix combination.</param>
        /// <returns>A <see cref="ScpiQuery"/>.</returns>
        protected override ScpiQuery OnCreateScpiQuery(SANumericSuffixDataElement numericSuffix)
        {
            // Create ScpiParameter that converts SA input argument into parameters that can be used.
            ListPowerParameter listPowerParameter = new ListPowerParameter();

            // The output element starts as an empty list of doubles. The query action fills it
            // with the list returned by the query delegate.
            ListDataElement listDataElement = new ListDataElement(new double[] {});

            // Create ScpiParameter that converts the output list into data that can be converted into a response.
            ListParameter outputMotionParameter = new ListParameter(listDataElement);
            // Specify format in which the list should be returned when the query is executed.
            outputMotionParameter.OutputParameter = new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10)));
            // Each list value is formatted by the double output parameter above and written out as
            // one separated response.
            outputMotionParameter.OutputFormat = ListResponseFormat.SeparatedValues;
            // Specify that the query is allowed to return an empty response if the list is empty.
            outputMotionParameter.EmptyListResponseEnabled = true;


            // Create UIAction that will be used to interact with the UI.
            QueryUIAction queryUIAction = new QueryUIAction(new PrivateListPowerQueryDelegate(PrivateListPowerQuery), listDataElement, listPowerParameter.DataElement);

            // The query takes listPowerParameter as its input, so the caller's entries reach
            // PrivateListPowerQuery before the response is built.
            ScpiQuery theQuery = new ScpiQuery(new ScpiParameter[] { listPowerParameter }, queryUIAction, outputMotionParameter);
            return theQuery;
        }
        #endregion

        /// <summary>
        /// Perform the SCPI command.
        /// </summary>
        public ListPowerCommandDelegate ListPowerCommand
        {
            get
            {
                return this._ListPowerCommand;
            }
            set
            {
                this._ListPowerCommand = value;
            }
        }

        /// <summary>
        /// Perform the SCPI query.
        /// </summary>
        public ListPowerQueryDelegate ListPowerQuery
        {
            get
            {
                return this._ListPowerQuery;
            }

            set
            {
                this._ListPowerQuery = value;
            }
        }

        /// <summary>
        /// Command target bound in OnCreateScpiCommand. It turns the parsed container into the
        /// public entry form.
        /// </summary>
        private void PrivateListPowerCommand(ListPowerParameter.ListPowerEntriesContainer listPowerEntriesContainer)
        {
            // If no public command is assigned, the command is accepted and does nothing.
            if (_ListPowerCommand != null)
            {
                //invoke the public command
                _ListPowerCommand(listPowerEntriesContainer.ToListPowerEntries());
            }
        }

        /// <summary>
        /// Query target bound in OnCreateScpiQuery. It forwards the converted entries to the
        /// assigned public query and returns that query's list.
        /// </summary>
        private ListValue PrivateListPowerQuery(ListPowerParameter.ListPowerEntriesContainer listPowerEntriesContainer)
        {
            //invoke the public query
            ListValue retVal = _ListPowerQuery(listPowerEntriesContainer.ToListPowerEntries());

            return retVal;
        }
    }
}
