namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFDocumentos {
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoDB", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public enum TipoDB : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLServer = 0,
    }
    
    /// <summary>
    /// Output format. Callers also cast an int from the HTTP request to it (DocumentosAPIController.PrendaDinamico and DocumentosAPIController.Prenda):
    /// 0 is pdf, 2 docx (AdjuntarPrenda, DocumentosAPIController.Adjuntar); any value without a member here fails to serialize.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="FormatoSalida", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public enum FormatoSalida : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        pdf = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        docx = 2,
    }
    
    /// <summary>
    /// One generation request: the templates to fill (the callers send one) and the output format.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Entrada", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Entrada {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TipoDB TipoDb { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FormatoSalida Formato { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnectionString { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<DocumentoDB> Plantillas { get; set; }
    }
    
    /// <summary>
    /// One template (Ruta, as the document server sees it) with the values to put into it:
    /// fields by name, signatures and images at a bookmark, tables at a bookmark (Puntero).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentoDB", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class DocumentoDB {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ruta { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroCopias { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Fuente { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Filtro { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Campo> CamposAdicionales { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Firma> Firmas { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Imagen> Imagenes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Tabla> Tablas { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Tabla> TablasAdicionales { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Campo", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Campo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nombre { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Valor { get; set; }
    }
    
    /// <summary>
    /// Rows for the table at bookmark Puntero; cells are placed by position.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Tabla", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Tabla {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Puntero { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<FilaResultado> FilasResultado { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="FilaResultado", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class FilaResultado {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ColumnaResultado> Columnas { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="ColumnaResultado", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class ColumnaResultado {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Valor { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Imagen", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Imagen {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Posicion { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RutaImgen { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double? Ancho { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double? Alto { get; set; }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Firma", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Firma {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NombFirma { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Posicion { get; set; }
    }
    
    /// <summary>
    /// Resultado false means Error holds the reason; otherwise the file is at RutaFisica (RutaVirtual as a URL path).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ResultadoGeneracion", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class ResultadoGeneracion {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Resultado { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RutaVirtual { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RutaFisica { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Error { get; set; }
    }
    
    /// <summary>
    /// Argument of GenerarDocumentoObj, which this application does not call: no members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Parametros", Namespace="http://schemas.datacontract.org/2004/07/WCFDocumentos")]
    public class Parametros {
    }
}
