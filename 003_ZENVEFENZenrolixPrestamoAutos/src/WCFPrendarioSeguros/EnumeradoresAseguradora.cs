namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFPrendarioSeguros {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Enumeradores.Aseguradora", Namespace="http://schemas.datacontract.org/2004/07/WCFPrendarioSeguros.Entidades.Objects")]
    public enum EnumeradoresAseguradora : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INS = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAPFRE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DS = 4,
    }
}
