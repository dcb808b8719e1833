using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.GPSA;
using Agilent.Common.MemoryManager;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.Rtsa
{
    public class DensityQuery
    {
        private float[] m_data; // Ccl doesn't support ArraySegment<T>, so the density map is copied.
        private ListParameter m_densQuery = null;
        private ListValue m_currentDensValue;
        private IEnumParameter m_formatType;
        private IEnumParameter m_byteOrder;
        private RtsaMeasurement m_meas;

        public DensityQuery(RtsaMeasurement parentMeas)
        {
            IDataDictionary data = parentMeas.DataDictionary;
            m_meas = parentMeas;

            // Keep track of measurement parameters
            m_formatType = data.SafeGet<IEnumParameter>("FormatData");
            m_byteOrder = data.SafeGet<IEnumParameter>("ByteOrder");
            m_formatType.ValueChanged += OnFormatTypeChange;
            m_byteOrder.ValueChanged += OnByteOrderChange;


            // A one-element array is kept so the length check in DensityQueryCallback always has
            // an array to compare against and reallocates on the first fetch.
            m_data = new float[1]; // Initial query fetcher has to allocate.
            // The list value starts with a single element because the SCPI list element needs a
            // value before any query has run.
            m_currentDensValue = new SAListValue<float>(new float[1]);
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Dropping back to one element frees the full map buffer; the next query reallocates
            // it to Width * Height.
            m_data = new float[1]; // Initial query fetcher has to allocate.
        }

        public void AddScpi(ScpiTree tree) 
        {
            if (tree == null)
                return;

            // CALCulate subsystem node
            ScpiNode calcNode = tree.FindNode("CALCulate");

             // DATA subsystem below CALCulate
            ScpiNode calcDataNode = calcNode.FindChild("DATA");
            // DATA may already be registered under CALCulate by another measurement, so it is
            // created only when absent, to avoid a duplicate node.
            if (calcDataNode == null)
            {
                calcDataNode = new ScpiNode("DATA");
                calcNode.AddChild(calcDataNode);
            }

            ScpiQuery densityQuery = GetDensityQuery();
            ScpiNode densityQueryNode = new ScpiNode("RTDensity", null, densityQuery);

            calcDataNode.AddChild(densityQueryNode);
        }

        private ScpiQuery GetDensityQuery()
        {
            // The list is any real value.
            ListDataElement densListData = new ListDataElement(m_currentDensValue);

            // There is actually no meaningful precision, but the NumericParameter class
            // requires that we specify some value, just to let it know what type it is (double).
            ScpiNumericParameter valueTypeParam =
                new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));

            // The list parameter is the standard format "#NNNN[fpval][fpval]...<NL>"
            m_densQuery = new ListParameter(densListData, valueTypeParam);
            m_densQuery.EnableAsciiListInput = true;
            m_densQuery.EnableBlockInput = false;
            // Big-endian is the starting byte order; OnByteOrderChange later switches it to follow
            // the ByteOrder parameter.
            m_densQuery.DoLittleEndian = false;
            m_densQuery.OutputFormat = ListResponseFormat.BlockData;
            // Block output is sent as bytes, so the selected data format decides how each float is
            // encoded in the block.
            m_densQuery.BlockElementType = typeof(byte);

            // Call this function when calculation action happens.
            QueryUIAction queryAction = new QueryUIAction(new DensityQueryCallbackDelegate(DensityQueryCallback), densListData);

            // Add other scpi parameters and ListParameter to a query node.
            return new ScpiQuery(new ScpiParameter[] { }, queryAction, m_densQuery);
        }

        /// <summary>
        /// This runs only after the SCPI tree is built; m_densQuery stays null until AddScpi has
        /// called GetDensityQuery.
        /// </summary>
        private void OnFormatTypeChange(object sender, EventArgs ea)
        {
            	// Update scpi list parameter with Data Format Type
			DataFormatType dataFormat = (DataFormatType)m_formatType.Value;
			CdfScpiUtils.UpdateDataFormat(m_densQuery, dataFormat);
        }

        private void OnByteOrderChange(object sender, EventArgs e)
        {
            CdfScpiUtils.ByteOrderChange(m_densQuery, (ByteOrderType)m_byteOrder.Value);
        }
        
        private delegate ListValue DensityQueryCallbackDelegate();
        private ListValue DensityQueryCallback()
        {
            RtsaResults results = m_meas.DataDictionary.SafeGet<RtsaResults>("RtsaResults");
            // The copy is made under the results lock so the query sees one consistent map and not
            // a histogram being rewritten mid-copy.
            lock (results.Syncroot)
            {
                RtsaHistogram histogram = results.Histogram;
                ArraySegmentEx<float> data = histogram.DensityMap;
                // Example: a 100 by 1001 histogram gives np = 100100 floats.
                int np = histogram.Width * histogram.Height;

                // The buffer is reused while the map size stays the same and is reallocated only
                // when Width * Height changes.
                if (np != m_data.Length)
                {
                    m_data = new float[np];
                }

                data.CopyTo(m_data);
            }
            // A new list value wraps the shared buffer on every fetch; the next query overwrites
            // that buffer in place.
            m_currentDensValue = new SAListValue<float>(m_data);

            return m_currentDensValue;
        }
    }
}
