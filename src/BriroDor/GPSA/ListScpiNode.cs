/*
 * Builds a SCPI node that sets and reads one list parameter, with each subclass choosing how
 * elements are parsed: double, int or boolean. AddNode creates the query and the command, wraps
 * them in a node named by m_scpiText and adds that node to the parent. The query returns the
 * parameter's current list. The command replaces the list unless it is longer than MaxLength; in
 * that case an error is posted and the old list stays. Boolean lists keep the query's default
 * empty-list behaviour instead of enabling empty responses.
 */
using System.Diagnostics.CodeAnalysis;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;
using ListParameter = Keysight.SA.Data.ListParameter;

namespace BriroDor.GPSA
{
    public class ListScpiNode : ListScpiNodeBase
    {
        public ListScpiNode(IListParameter theParam, string scpiText, DoubleDataElement dataElement)
            : base(theParam, scpiText, new ScpiNumericParameter(dataElement))
        {
        }
    }

    public class IntListScpiNode : ListScpiNodeBase
    {
        public IntListScpiNode(IListParameter theParam, string scpiText, IntDataElement dataElement)
            : base(theParam, scpiText, new ScpiNumericParameter<int>(dataElement))
        {
        }
    }

    public class BooleanListScpiNode : ListScpiNodeBase
    {
        public BooleanListScpiNode(IListParameter theParam, string scpiText, BooleanDataElement dataElement)
            : base(theParam, scpiText, new BoolParameter(dataElement))
        {
        }

        /// <summary>
        /// Left empty so that boolean queries do not turn on EmptyListResponseEnabled.
        /// </summary>
        protected override void SetSCPIListResponseEnabled()
        {
        }
    }

    public class ListScpiNodeBase
    {
        private const ScpiStatusNumber InvalidListLengthError = (ScpiStatusNumber)(-223);

        protected ListParameter m_query;
        private ListParameter m_cmd;
        private IListParameter m_param;
        private ScpiParameter m_scpi;
        string m_scpiText;
        /// <summary>
        /// Default cap on the number of elements a command may set; CmdCallBack enforces it.
        /// </summary>
        int m_maxLength = 2000;

        public ListScpiNodeBase(IListParameter theParam, string scpiText, ScpiParameter scpiParam)
        {
            this.m_param = theParam;
            this.m_scpi = scpiParam;
            this.m_scpiText = scpiText;
        }

        protected virtual ListValue ListQueryCallback()
        {
            return this.m_param.Value;
        }

        private delegate ListValue ListQueryCallbackDelegate();
        private delegate void ListCmdDelegate(ListValue listData);

        /// <summary>
        /// m_query must be created before SetSCPIListResponseEnabled runs, because that hook and
        /// its overrides work on m_query.
        /// </summary>
        private ScpiQuery GetQuery()
        {
            m_query = new ListParameter(new ListDataElement(this.m_param.Value), m_scpi);
            SetSCPIListResponseEnabled();
            QueryUIAction queryAction = new QueryUIAction(new ListQueryCallbackDelegate(ListQueryCallback), this.m_query.DataElement);
            ScpiQuery query = new ScpiQuery(null, queryAction, m_query);

            return query;
        }

        protected virtual void SetSCPIListResponseEnabled()
        {
            m_query.EmptyListResponseEnabled = true;
        }

        public int MaxLength
        {
            get
            {
                return m_maxLength;
            }
            set
            {
                // Negative values are ignored, and the previous limit stays in place.
                if (value >= 0)
                {
                    m_maxLength = value;
                }
            }
        }

        protected virtual void CmdCallBack(ListValue listData)
        {
            // A list of exactly MaxLength elements is accepted. With the default 2000, a
            // 2001-element list posts InvalidListLengthError when a message service exists and
            // leaves the parameter unchanged. An empty list always passes this check.
            if (listData.Length > m_maxLength)
            {
                // ignore this list and error out preventing new values from being set.
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

                if (messageService != null)
                {
                    messageService.PostErrorMsg(InvalidListLengthError, ApplicationResourceHelper.GetMessage(CommonResources.IDS_SCPI_INVALID_LIST_LEN));
                }
            }
            else
            {
                this.m_param.Value = listData;
            }
        }

        private ScpiCommand GetCmd()
        {
            // The data element starts with the parameter's value as it is when the node is built.
            ListDataElement de = new ListDataElement(this.m_param.Value); 
            m_cmd = new ListParameter(de, m_scpi);

            CommandUIAction cmdAction = new CommandUIAction(new ListCmdDelegate(CmdCallBack), null, de);

            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { m_cmd }, cmdAction);

            return cmd;
        }

        public ScpiNode AddNode(ScpiNode parent)
        {
            ScpiQuery qry = this.GetQuery();
            ScpiCommand cmd = GetCmd();

            ScpiNode node = new ScpiNode(m_scpiText, cmd, qry);
            parent.AddChild(node);

			return node;
		}
	}
}
