/*
 * Adds a query-only COUNt node under SENSe:NFIGure:FREQuency:LIST that reports how many entries
 * the user frequency list in the data dictionary holds when it is queried.
 */
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.NoiseFigure
{
    public class FreqListCountScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        public FreqListCountScpiGenerator(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {

        }

        public override void Generate(ScpiTree tree)
        {
            IntDataElement countElem = new IntDataElement(0);
            DecimalNumericParameter<int> countParam = new DecimalNumericParameter<int>(countElem);
            QueryUIAction getQueryAction = new QueryUIAction(null, (CountTableDelegate)CountFrequencyList, countElem, null);
            ScpiQuery getQuery = new ScpiQuery(null, getQueryAction, countParam);
            // Walks the tree one child name at a time, so every level down to LIST must already
            // exist.
            tree.FindNode("SENSe").FindChild("NFIGure").FindChild("FREQuency").FindChild("LIST").AddChild(new ScpiNode("COUNt", null, getQuery));

        }

        /// <summary>
        /// Reads the list length at query time, so an empty list answers 0.
        /// </summary>
        private int CountFrequencyList()
        {
            IListParameter freqList = m_Data.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            return freqList.Value.Length;
        }

    }
}
