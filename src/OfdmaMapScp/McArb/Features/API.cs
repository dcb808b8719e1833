using System;
using System.Xml.Serialization;
using System.Xml;
#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.McArb.Features
{
    /// <summary>
    /// API of Optional product license decision
    /// </summary>
	class API
	{
        readonly Model.FeatureModel m_model;

        /// <summary>
        /// The model starts with an empty Features array.
        /// </summary>
        internal API()
		{
			m_model = new Model.FeatureModel();
		}

        /// <summary>
        /// Import xml to deserialize FeatureModel, ang get the result of the comparison.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="errStr"></param>
        /// <returns></returns>
        public bool ImportAndCheckCapablity(XmlReader r, ref string errStr)
		{
			try
			{
				r.MoveToContent();
				XmlSerializer serializer = new XmlSerializer(m_model.GetType());
                Model.FeatureModel model = (Model.FeatureModel)serializer.Deserialize(r);
                // Always returns True to enable to detect ESG in machine whose VSA does not recognize ESG.
				errStr = "";
			}
			catch(Exception ex)
			{
				// Any parse failure surfaces as an exception rather than a false return; the inner
				// exception is dropped and only its message kept.
				throw new Exception("Failed to import. " + ex.Message);
			}
			return errStr.Length == 0;
		}

        /// <summary>
        /// Export FeatureModel to xml.
        /// </summary>
        /// <param name="w"></param>
		public void Export(XmlWriter w)
		{
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// Empty prefix mapping suppresses the xsi/xsd namespace declarations in the output.
			ns.Add("","");
			try
			{
				XmlSerializer serializer = new XmlSerializer(m_model.GetType());
				serializer.Serialize(w, m_model, ns);
			}
			catch(Exception ex)
			{
				throw new Exception("Failed to export. " + ex.Message);
			}
		}
	}
}
