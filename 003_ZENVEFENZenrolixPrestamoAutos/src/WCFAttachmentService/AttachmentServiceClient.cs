namespace ZENVEFEN.Zenrolix.PrestamoAutos.WCFAttachmentService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AttachmentServiceClient : System.ServiceModel.ClientBase<IAttachmentService>, IAttachmentService {
        
        /// <remarks/>
        public AttachmentServiceClient() {
        }
        
        /// <remarks/>
        public AttachmentServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public AttachmentServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AttachmentServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AttachmentServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public bool UploadFile(string processName, string incident, string fileName, byte[] fileData) {
            return base.Channel.UploadFile(processName, incident, fileName, fileData);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> UploadFileAsync(string processName, string incident, string fileName, byte[] fileData) {
            return base.Channel.UploadFileAsync(processName, incident, fileName, fileData);
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<string> GetFileList(string processName, string incident) {
            return base.Channel.GetFileList(processName, incident);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<System.Collections.Generic.List<string>> GetFileListAsync(string processName, string incident) {
            return base.Channel.GetFileListAsync(processName, incident);
        }
        
        /// <remarks/>
        public byte[] GetFile(string processName, string incident, string fileName) {
            return base.Channel.GetFile(processName, incident, fileName);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<byte[]> GetFileAsync(string processName, string incident, string fileName) {
            return base.Channel.GetFileAsync(processName, incident, fileName);
        }
        
        /// <remarks/>
        public bool DeleteFile(string processName, string incident, string fileName) {
            return base.Channel.DeleteFile(processName, incident, fileName);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> DeleteFileAsync(string processName, string incident, string fileName) {
            return base.Channel.DeleteFileAsync(processName, incident, fileName);
        }
        
        /// <remarks/>
        public bool MoveFiles(string processName, string sourceIncident, string targetIncident) {
            return base.Channel.MoveFiles(processName, sourceIncident, targetIncident);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> MoveFilesAsync(string processName, string sourceIncident, string targetIncident) {
            return base.Channel.MoveFilesAsync(processName, sourceIncident, targetIncident);
        }
    }
}
