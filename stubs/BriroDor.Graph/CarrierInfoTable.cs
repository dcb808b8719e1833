// Stand-in for the host platform's graphs and drawing engine: CarrierInfoTable (BriroDor.Graph).
// A table of carrier rows; the count sets how many rows it keeps.
namespace BriroDor.Graph
{
    public class CarrierInfoTable
    {
        public enum CarrierFreqAnnotType
        {
        }

        public class Row
        {
            public string IntegBW { get; set; }
            public string Filter { get; set; }
            public string OffsetFreq { get; set; }
            public string PowerPresent { get; set; }
            public string ParamSetName { get; set; }
            public string SubBlockIndex { get; set; }
            public string CarrierPower { get; set; }
        }

        private readonly System.Collections.Generic.List<Row> _rows = new System.Collections.Generic.List<Row>();

        public CarrierFreqAnnotType CarrierFreqType { get; set; }
        public bool ColumnVisibleSubBlockIndex { get; set; }

        public int Count
        {
            get { return _rows.Count; }
            set
            {
                while (_rows.Count < value) _rows.Add(new Row());
                if (_rows.Count > value) _rows.RemoveRange(value, _rows.Count - value);
            }
        }

        public Row this[int index] { get { return _rows[index]; } }
    }
}
