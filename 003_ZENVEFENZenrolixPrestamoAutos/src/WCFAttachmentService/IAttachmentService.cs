namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WCFAttachmentService.IAttachmentService")]
    public interface IAttachmentService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/UploadFile", ReplyAction="http://tempuri.org/IAttachmentService/UploadFileResponse")]
        bool UploadFile(string processName, string incident, string fileName, byte[] fileData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/UploadFile", ReplyAction="http://tempuri.org/IAttachmentService/UploadFileResponse")]
        System.Threading.Tasks.Task<bool> UploadFileAsync(string processName, string incident, string fileName, byte[] fileData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/GetFileList", ReplyAction="http://tempuri.org/IAttachmentService/GetFileListResponse")]
        System.Collections.Generic.List<string> GetFileList(string processName, string incident);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/GetFileList", ReplyAction="http://tempuri.org/IAttachmentService/GetFileListResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetFileListAsync(string processName, string incident);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/GetFile", ReplyAction="http://tempuri.org/IAttachmentService/GetFileResponse")]
        byte[] GetFile(string processName, string incident, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/GetFile", ReplyAction="http://tempuri.org/IAttachmentService/GetFileResponse")]
        System.Threading.Tasks.Task<byte[]> GetFileAsync(string processName, string incident, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/DeleteFile", ReplyAction="http://tempuri.org/IAttachmentService/DeleteFileResponse")]
        bool DeleteFile(string processName, string incident, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/DeleteFile", ReplyAction="http://tempuri.org/IAttachmentService/DeleteFileResponse")]
        System.Threading.Tasks.Task<bool> DeleteFileAsync(string processName, string incident, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/MoveFiles", ReplyAction="http://tempuri.org/IAttachmentService/MoveFilesResponse")]
        bool MoveFiles(string processName, string sourceIncident, string targetIncident);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttachmentService/MoveFiles", ReplyAction="http://tempuri.org/IAttachmentService/MoveFilesResponse")]
        System.Threading.Tasks.Task<bool> MoveFilesAsync(string processName, string sourceIncident, string targetIncident);
    }
}
