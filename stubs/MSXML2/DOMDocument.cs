// Stand-in for MSXML2.DOMDocument (Microsoft XML Core Services, a COM server that can't be had here):
// the members 003 uses (resolveExternals, loadXML, documentElement, selectSingleNode, childNodes, text),
// over System.Xml, implementing the IXMLDOMNode/IXMLDOMNodeList interfaces of 003's MSXML2/Reference.cs.
using System.Collections;
using System.Xml;

namespace MSXML2
{
    public class DOMDocument : IXMLDOMNode
    {
        private readonly XmlDocument doc = new XmlDocument { XmlResolver = null };
        private bool externals;

        /// <summary>When false (as 003 sets it), external DTDs and entities are not fetched.</summary>
        public bool resolveExternals
        {
            get { return externals; }
            set
            {
                externals = value;
                doc.XmlResolver = value ? new XmlUrlResolver() : null;
            }
        }

        /// <summary>As in MSXML, a text that does not parse gives false (and an empty document), not an exception.</summary>
        public bool loadXML(string xml)
        {
            try
            {
                doc.LoadXml(xml);
                return true;
            }
            catch (XmlException)
            {
                doc.RemoveAll();
                return false;
            }
        }

        public IXMLDOMNode documentElement
        {
            get { return Node.Of(doc.DocumentElement); }
        }

        public IXMLDOMNodeList childNodes
        {
            get { return new NodeList(doc.ChildNodes); }
        }

        public string text
        {
            get { return doc.InnerText; }
            set { doc.InnerText = value; }
        }

        public IXMLDOMNode selectSingleNode(string queryString)
        {
            return Node.Of(doc.SelectSingleNode(queryString));
        }

        private class Node : IXMLDOMNode
        {
            private readonly XmlNode node;

            private Node(XmlNode node)
            {
                this.node = node;
            }

            public static IXMLDOMNode Of(XmlNode node)
            {
                return node == null ? null : new Node(node);
            }

            public IXMLDOMNodeList childNodes
            {
                get { return new NodeList(node.ChildNodes); }
            }

            public string text
            {
                get { return node.InnerText; }
                set { node.InnerText = value; }
            }

            public IXMLDOMNode selectSingleNode(string queryString)
            {
                return Of(node.SelectSingleNode(queryString));
            }
        }

        private class NodeList : IXMLDOMNodeList
        {
            private readonly XmlNodeList list;

            public NodeList(XmlNodeList list)
            {
                this.list = list;
            }

            public IXMLDOMNode this[int index]
            {
                get { return Node.Of(list[index]); }
            }

            public IEnumerator GetEnumerator()
            {
                foreach (XmlNode n in list)
                    yield return Node.Of(n);
            }
        }
    }
}
