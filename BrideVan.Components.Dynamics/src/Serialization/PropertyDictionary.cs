using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// Named settings kept as text and stored as a small XML document:
    /// &lt;Properties&gt;&lt;Property Name="..."&gt;value&lt;/Property&gt;&lt;/Properties&gt;.
    /// </summary>
    public class PropertyDictionary
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        /// <summary>
        /// Reads the properties from XML written by <see cref="SerializeToXML"/>; empty or invalid
        /// XML gives an empty dictionary.
        /// </summary>
        public PropertyDictionary(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return;

            try
            {
                foreach (XElement property in XElement.Parse(xml).Elements("Property"))
                    this.properties[(string)property.Attribute("Name") ?? string.Empty] = property.Value;
            }
            catch (XmlException)
            {
                this.properties.Clear();
            }
        }

        /// <summary>
        /// The value of a property, or defaultValue when it is not set.
        /// </summary>
        public T GetProperty<T>(string key, T defaultValue)
        {
            string text;

            if (!this.properties.TryGetValue(key, out text))
                return defaultValue;

            return (T)Serializer.FromText(text, typeof(T));
        }

        /// <summary>
        /// Sets a property, replacing any value it had.
        /// </summary>
        public void SetProperty(string key, object value)
        {
            this.properties[key] = Serializer.ToText(value);
        }

        /// <summary>
        /// The properties as XML, readable by the constructor.
        /// </summary>
        public string SerializeToXML()
        {
            return new XElement("Properties",
                this.properties.Select(p => new XElement("Property", new XAttribute("Name", p.Key), p.Value))).ToString();
        }
    }
}
