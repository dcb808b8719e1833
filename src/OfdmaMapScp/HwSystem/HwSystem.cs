#define TRACE
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;

namespace BriroDor.Measurements.OfdmaMapScp.HwSystem
{
    #region Base_HwSystem

    /// <summary>
    /// Base for a hardware system description. Properties that describe the live hardware are
    /// marked XmlIgnore, so only Name is written when the object is XML-serialized.
    /// </summary>
    public abstract class Base_HwSystem
    {
        private string m_name = "";

        protected Base_HwSystem()
        {
        }

        protected Base_HwSystem(string name)
        {
            m_name = name;
        }

        [XmlIgnore]
        public abstract bool IsSimulation { get; }

        ///////////////////////////////////////////////
        [XmlIgnore]
        public string Name
        {
            get
            {
                // When simulating, callers always see a placeholder name, while the stored name is
                // kept for serialization and for later use with real hardware.
                if (false == IsSimulation) 
                    return m_name;
                else 
                    return "<Simulated Hardware>";  
            }

            // The stored name is still updated in simulation, even though the getter does not
            // return it.
            set
            {
                m_name = value;
            }
        }

        // Written as the Name element so the stored name is saved and restored
        // whether or not the system is simulating.
        [XmlElement("Name")]
        public string StoredName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlIgnore]
        public abstract string SystemDescription { get; }

        /// <summary>
        /// A multi-line string describing the components that make up a system, shows each one connected the way it
        /// is in the defintion file.
        /// </summary>
        [XmlIgnore]
        public abstract string SystemDiagram { get; }

        /// <summary>
        /// An array of strings describing each analyzer's IO connection. i.e.
        ///    "Analyzer 1 Rear-Panel GPIB";
        /// </summary>
        [XmlIgnore]
        public abstract string[] ConnectionDetails { get; }

        public bool RunSelfTests()
        {
            // No test runs here, so this always returns false. Use RunSelfTestsAndShowProgressForm
            // for the form-based tests.
            bool success = false;

            return success;
        }

        /// <summary>
        /// Self Tests which may take some time should override this property.
        /// Returns a form which starts self-tests on activation and displays
        /// progress.
        /// </summary>
        [XmlIgnore]
        protected abstract Form SelfTestsForm { get; }

        /// <summary>
        /// Runs the SelfTestsForm modally.
        /// </summary>
        public void RunSelfTestsAndShowProgressForm()
        {
            // Read once into a local, because a derived getter may build a new form on every
            // access.
            Form form = SelfTestsForm;

            if (form != null)
            {
                // ShowDialog blocks until the form closes, so this method returns only after the
                // tests finish or the user closes the dialog.
                form.ShowDialog();          // Runs self-tests on Activate()
            }
            else
            {
                // A system that provides no form is logged as an error, not thrown, so callers
                // always get control back.
                SystemInternal.MessageLogger.Instance.Publish("RunSelfTestsAndShowProgressForm",
                    EventLogEntryType.Error,
                    "Self-Tests not implemented for this system.");
            }
        }

        /// <summary>
        /// Test I/O Connections which may take some time should override this method.
        /// Returns a form which starts self-tests on activation and displays
        /// progress.
        /// </summary>
        [XmlIgnore]
        protected abstract Form TestIOConnectionsForm { get; }

        /// <summary>
        /// Runs the TestIOConnectionsForm modally.
        /// </summary>
        public void TestIOConnectionsAndShowProgressForm()
        {
            Form form = TestIOConnectionsForm;

            if (form != null)
            {
                form.ShowDialog();          // Runs self-tests on Activate()
            }
            else
            {
                SystemInternal.MessageLogger.Instance.Publish("TestIOConnectionsAndShowProgressForm",
                    EventLogEntryType.Error,
                    "Test I/O Connections not implemented for this system.");
            }
        }

        /// <summary>
        /// override thie method for simple test
        /// </summary>
        public abstract bool TestIOConnections();

        [XmlIgnore]
        public abstract bool SupportsConnectionDiagram { get; }

        [XmlIgnore]
        protected virtual string ConnectionDiagram
        {
            get { return ""; }
        }

        [XmlIgnore]
        public bool HasConnectionDiagram
        {
            // An empty or null diagram string counts as no diagram. The default ConnectionDiagram
            // returns an empty string, so the base class reports false.
            get { return (ConnectionDiagram != null && ConnectionDiagram != ""); }
        }

        public void ShowConnectionDiagramForm()
        {
        }
    }

    #endregion

    /// <summary>
    /// Identifies a function offered by a given system type. Two capabilities are equal when both
    /// the type and the function name match.
    /// </summary>
    public class Capability
    {
        private string m_function;
        private Type m_systemType;

        public Capability(string function, Type systemType)
        {
            m_function = function;
            m_systemType = systemType;
        }

        public string Function
        {
            get { return m_function; }
        }

        public Type SystemType
        {
            get { return m_systemType; }
        }

        public override bool Equals(object obj)
        {
            if (obj is Capability)
            {
                Capability cap = obj as Capability;
                if (cap.SystemType == this.SystemType && cap.Function == this.Function)
                    return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The hash combines type name and function, so equal capabilities hash the same. A
            // null system type throws NullReferenceException here.
            string sSystemType = m_systemType.ToString() + m_function;
            return sSystemType.GetHashCode();
        }
    }

    /// <summary>
    /// A named entry that refers to a Capability and can be hidden without being removed.
    /// </summary>
    public class DemoCapability
    {
        private bool m_hidden = false;


        /// <summary>
        /// Hidden is useful because sometimes a system will have a list of 3 analyzers, but if one is missing,
        /// disable that one. But you can't remove it from the systemInternal, because then it would break functional
        /// xml paths.
        /// </summary>
        public bool Hidden
        {
            get { return m_hidden; }
            set { m_hidden = value; }
        }

        private string m_name;

        public string Name
        {
            get { return m_name; }
        }

        private Capability m_capability;

        public Capability Capability
        {
            get { return m_capability; }
        }

        public DemoCapability(string name, Capability capability)
        {
            m_name = name;
            m_capability = capability;
        }

        public override bool Equals(object obj)
        {
            if (obj is DemoCapability)
            {
                DemoCapability dc = obj as DemoCapability;
                // Capability does not overload ==, so this compares references. Two separate but
                // Equals-equal Capability objects make the DemoCapabilities unequal.
                if (dc.Capability == this.Capability && dc.Name == this.Name)
                    return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Equal references give equal Capability hashes, so hashing stays consistent with
            // Equals. A null capability throws here.
            string str = this.m_capability.GetHashCode() + this.m_name;
            return str.GetHashCode();
        }


        
    }
}
