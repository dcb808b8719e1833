// Stand-in for the host platform's measurement engines and signal processing: BebopParameterDataWrapper (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class BebopParameterDataWrapper : System.Collections.Hashtable
    {
        // The parameters start as a copy of the reference table, with the values set on the wrapper over them.
        public void CreateParameterData()
        {
            ParameterData = ReferenceData != null ? new System.Collections.Hashtable(ReferenceData) : new System.Collections.Hashtable();
            foreach (System.Collections.DictionaryEntry e in (System.Collections.Hashtable)this) ParameterData[e.Key] = e.Value;
        }
        public System.Collections.Hashtable ReferenceData { get; set; }
        public System.Collections.Hashtable ParameterData { get; set; }
        public BebopParameterDataWrapper() { }
        public double this[string key] { get { return base[key] is double v ? v : 0; } set { this[(object)key] = value; } }
        // A value set on the wrapper once the parameters are made is set in them too.
        public override object this[object key] { get { return base[key]; } set { base[key] = value; if (ParameterData != null) ParameterData[key] = value; } }
    }
}
