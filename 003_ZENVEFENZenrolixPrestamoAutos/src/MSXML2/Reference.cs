/*
 * Declares managed views of two COM interfaces so .NET code can walk an XML DOM through COM
 * interop. A node gives its children as a node list, reads and writes its text as a BSTR string,
 * and returns one node for a query string through selectSingleNode. The list yields nodes by index
 * or by enumeration. Each member names the dispatch ID it binds to, and strings cross the boundary
 * as BSTR.
 */
namespace MSXML2 {
    using System.Xml.Serialization;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;
    
    
    /// <remarks/>
    [GuidAttribute("2933BF80-7B36-11D2-B20E-00C04F983E60")]
    [ComImport()]
    public interface IXMLDOMNode {
        
        /// <remarks/>
        [DispIdAttribute(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IXMLDOMNodeList childNodes {
            // The getter repeats dispatch ID 7, so it binds to the same COM member as the
            // property.
            [DispIdAttribute(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <remarks/>
        [DispIdAttribute(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string text {
            // Getter and setter share dispatch ID 24, so both read and write one COM property.
            [DispIdAttribute(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter passes the value in only, marshalled as a BSTR.
            [DispIdAttribute(24)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            set;
        }
        
        /// <param name="queryString">bstr</param>
        /// <remarks/>
        [DispIdAttribute(30)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IXMLDOMNode selectSingleNode([In()] [MarshalAs(UnmanagedType.BStr)] string queryString);
    }
    
    /// <remarks/>
    [GuidAttribute("2933BF82-7B36-11D2-B20E-00C04F983E60")]
    [ComImport()]
    public interface IXMLDOMNodeList : System.Collections.IEnumerable {
        
        /// <remarks/>
        [DispIdAttribute(0)]
        [System.Runtime.CompilerServices.IndexerName("item")]
        IXMLDOMNode this[[In()] int index] {
            // COM sees this indexer as item, at dispatch ID 0, the default member.
            [DispIdAttribute(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <remarks/>
        [DispIdAttribute(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, " +
            "CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
            "a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
