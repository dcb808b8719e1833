using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Builds the LIST:DATA set/query and LIST:DELete nodes for the user frequency list.
    /// </summary>
    public class UserFreqListScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        private IListParameter m_UserFreqList;
        private IEnumParameter m_DUT;

        public UserFreqListScpiGenerator(IDataDictionary dic)
            : base(dic)
        {
            m_UserFreqList = dic.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            m_DUT = dic.SafeGet<IEnumParameter>("DUT");
        }

        public override void Generate(ScpiTree tree)
        {
            // Assumes the LIST node already exists; FindNode returning null here would throw on
            // AddChild below.
            ScpiNode freqNode = tree.FindNode("SENS:NFIG:FREQ:LIST");

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:LIST:DATA <list> | [empty]
             *  Sets the double list used by NF to determine the frequencies
             *  for a measurement using the user list mode.  Can be cleared
             *  by providing no list, an empty list.
             *************************************************************/

            ListDataElement datum = new ListDataElement(new ListValue(new double[] { }));
            // Sets the range and accuracy for each list element; the 10000 default applies to one
            // element, not to the list.
            DoubleDataElement datumtmp = new DoubleDataElement(10000, AccuracyFactory.Relative(10), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            ScpiNumericParameter ip = new ScpiNumericParameter(datumtmp);
            ListParameter lp = new ListParameter(datum, ip);
            lp.EnableAsciiListInput   = true;
            // Only ASCII lists are accepted and returned; block input is off, so the endian and
            // byte-type settings do not come into play.
            lp.EnableBlockInput       = false;
            lp.DoLittleEndian         = false;                               //match host I/F formatting; no conversion required!
            lp.OutputFormat           = ListResponseFormat.AsciiList;
            lp.BlockElementType       = typeof(byte);

            SetListDelegate setListDelegate = new SetListDelegate(this.SetList);
            CommandUIAction cAction = new CommandUIAction(null, setListDelegate, null, datum);        //data (query/command)
            ScpiCommand qtmp = new ScpiCommand(new ScpiParameter[] { lp }, cAction);

            QueryUIAction qAction = new QueryUIAction(new GetListDelegate(this.GetList), datum, null);
            ScpiQuery stmp = new ScpiQuery(null, qAction, new ScpiParameter[] { lp });
            // freqNode now points at DATA, so DELete is added under DATA rather than beside it.
            freqNode = freqNode.AddChild(new ScpiNode("DATA", qtmp, stmp));

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:LIST:DELete
             *  Clears the data in the userlist table.  This is the same
             *  as calling this command passing an empty list (see above)
             *  as the parameter.  However using this command doesn't require
             *  typing an empty list.
             *************************************************************/
            cAction = new CommandUIAction(null, new DeleteTableDelegate(this.DeleteFreqListData), null, null);    //Delete
            qtmp = new ScpiCommand(null, cAction);
            freqNode.AddChild("DELete", qtmp, null);
        }

        private ListValue GetList()
        {
            // Used only when the DUT type is not UserList; with UserList the selected user list is
            // returned instead.
            ListValue ret = m_UserFreqList.Value;

            if ((DUTTypes)m_DUT.Value == DUTTypes.UserList)
            {
                ret = NoiseFigureFunctions.GetSelectedUserFreqList(m_Data).Value;
            }

            // Return the NAN value if the selected frequency list is an empty list.
            if (ret.Length == 0)
            {
                // 9.91e+37 is returned as the not-a-number value, so an empty list still gives one
                // element in the reply.
                ret = new ListValue(new double[] { 9.91e+37 });
            }

            return ret;
        }

        /// <summary>
        /// A list holding any NaN is dropped whole without an error, so a partly bad list never
        /// replaces the stored one.
        /// </summary>
        private void SetList(ListValue lv)
        {
            // If the list contains NAN value, we skip this setting command.
            for (int i = 0; i < lv.Length; i++)
            {
                if (Double.IsNaN((double)lv[i]))
                {
                    return;
                }
            }

            // Writes to the list the helper selects, not always to the list read in the
            // constructor.
            IListParameter freqList = NoiseFigureFunctions.GetSelectedUserFreqList(m_Data);
            freqList.Value = lv;

        }

        private void DeleteFreqListData()
        {
            IListParameter freqList = NoiseFigureFunctions.GetSelectedUserFreqList(m_Data);
            // Clears through the shared helper rather than setting an empty list; it has the same
            // effect as sending LIST:DATA with no values.
            NoiseFigureFunctions.ClearTable(m_Data, freqList);
        }
    }
}
