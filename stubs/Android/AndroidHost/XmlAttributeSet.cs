// Stand-in for the attribute set of a compiled layout element: the attributes of the XML element as written.
using System.Xml.Linq;
using Android.Util;

namespace AndroidHost
{
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private readonly List<XAttribute> _attributes;

        public XmlAttributeSet(XElement element)
        {
            Element = element;
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public XElement Element { get; }

        public int AttributeCount => _attributes.Count;

        public string GetAttributeName(int index) => _attributes[index].Name.LocalName;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        // A null namespace matches the name in any namespace.
        public string GetAttributeValue(string namespaceURI, string name)
        {
            return _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceURI == null || a.Name.NamespaceName == namespaceURI))?.Value;
        }

        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var id = ResourceMap.Resolve(GetAttributeValue(namespaceURI, attribute));
            return id == 0 ? defaultValue : id;
        }
    }
}
