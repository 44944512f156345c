using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library
{
    /// <summary>
    /// Provides several methods to support the xml validation during deserialization.
    /// </summary>
    static class XmlValidationHelper
    {
        /// <summary>
        /// The <see cref="CultureInfo"/> to use when formatting.
        /// </summary>
        static readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Deserializes the specified xml layout to <typeparamref name="TRootElement"/>. In addition the xml file is validated against
        /// the specified xsd.
        /// </summary>
        /// <typeparam name="TRootElement">The type of the root element of the layout.</typeparam>
        /// <param name="xml">The xml layout to deserialize.</param>
        /// <param name="xsdResourceName">Name of the Xsd resource (located in the same namespace).</param>
        /// <param name="schemaUri">The schema URI against which to validate.</param>
        /// <returns>The deserialized <typeparamref name="TRootElement"/>.</returns>
        public static TRootElement DeserializeXml<TRootElement>(string xml, string xsdResourceName, string schemaUri)
        {
            // The XmlSerializer is built per call for TRootElement and reads only through the
            // reader returned by GetValidatingReader.
            XmlSerializer serializer = new XmlSerializer(typeof(TRootElement));
            //Need to dispose the XmlReader in order for exception handling to work correctly.
            using (XmlReader xmlReader = GetValidatingReader(xml, xsdResourceName, schemaUri))
            {
                // XmlSerializer reports reader errors as InvalidOperationException, with the
                // underlying XmlException as the inner exception.
                return (TRootElement)serializer.Deserialize(xmlReader);
            }
        }



        /// <summary>
        /// Gets a validating reader. The xml is validated against the specified xsd.
        /// </summary>
        /// <param name="xml">The xml to validate.</param>
        /// <param name="xsdResourceName">Name of the Xsd resource (located in the same namespace).</param>
        /// <param name="schemaUri">The schema URI against which to validate.</param>
        /// <returns>XmlReader</returns>
        public static XmlReader GetValidatingReader(string xml, string xsdResourceName, string schemaUri)
        {
            // The resource name is "<this namespace>.<xsdResourceName>", e.g.
            // "Siemens.Energy.Siguard.UI.Infrastructure.Library.Layout.xsd" for "Layout.xsd".
            // GetManifestResourceStream returns null when no resource has that name.
            Stream xsdSchemaStream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(
                    String.Format(m_CultureInfo, "{1}.{0}", xsdResourceName, typeof(XmlValidationHelper).Namespace));
            XmlTextReader schemaReader = new XmlTextReader(xsdSchemaStream);

            //Create reader settings holding the schema.
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            // The schema is registered under schemaUri as its target namespace, and is read from
            // schemaReader at this point.
            xmlSettings.Schemas.Add(schemaUri,
                                    schemaReader);
            xsdSchemaStream.Dispose();
            xmlSettings.ValidationType = ValidationType.Schema;
            StringReader stringReader = new StringReader(xml);
            // The caller owns the returned reader; DeserializeXml disposes it with a using block.
            XmlReader xmlReader = XmlReader.Create(stringReader, xmlSettings);
            return xmlReader;
        }
    }
}
