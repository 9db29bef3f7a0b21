namespace BrideVan.SolutionCenter.Client.GuardianWebService
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceActionRequest", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian" +
        "")]
    [System.SerializableAttribute()]
    internal class ServiceActionRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrideVan.SolutionCenter.Client.GuardianWebService.ServiceAction ActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> ParametersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecurityTokenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebServiceIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal BrideVan.SolutionCenter.Client.GuardianWebService.ServiceAction Action {
            get {
                return this.ActionField;
            }
            set {
                if ((this.ActionField.Equals(value) != true)) {
                    this.ActionField = value;
                    this.RaisePropertyChanged("Action");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Collections.Generic.List<string> Parameters {
            get {
                return this.ParametersField;
            }
            set {
                if ((object.ReferenceEquals(this.ParametersField, value) != true)) {
                    this.ParametersField = value;
                    this.RaisePropertyChanged("Parameters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string SecurityToken {
            get {
                return this.SecurityTokenField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityTokenField, value) != true)) {
                    this.SecurityTokenField = value;
                    this.RaisePropertyChanged("SecurityToken");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string WebServiceID {
            get {
                return this.WebServiceIDField;
            }
            set {
                if ((object.ReferenceEquals(this.WebServiceIDField, value) != true)) {
                    this.WebServiceIDField = value;
                    this.RaisePropertyChanged("WebServiceID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceActionResponse", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian" +
        "")]
    [System.SerializableAttribute()]
    internal class ServiceActionResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResponseInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionResponseReturnCode ReturnCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrideVan.SolutionCenter.Client.GuardianWebService.WebServiceStatus ServiceStatusField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string ResponseInfo {
            get {
                return this.ResponseInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ResponseInfoField, value) != true)) {
                    this.ResponseInfoField = value;
                    this.RaisePropertyChanged("ResponseInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionResponseReturnCode ReturnCode {
            get {
                return this.ReturnCodeField;
            }
            set {
                if ((this.ReturnCodeField.Equals(value) != true)) {
                    this.ReturnCodeField = value;
                    this.RaisePropertyChanged("ReturnCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal BrideVan.SolutionCenter.Client.GuardianWebService.WebServiceStatus ServiceStatus {
            get {
                return this.ServiceStatusField;
            }
            set {
                if ((this.ServiceStatusField.Equals(value) != true)) {
                    this.ServiceStatusField = value;
                    this.RaisePropertyChanged("ServiceStatus");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace BrideVan.SolutionCenter.Client.GuardianWebService
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class GuardianClient : System.ServiceModel.ClientBase<BrideVan.SolutionCenter.Client.GuardianWebService.Guardian>, BrideVan.SolutionCenter.Client.GuardianWebService.Guardian {
        
        public GuardianClient() {
        }
        
        public GuardianClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GuardianClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GuardianClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GuardianClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public long PingService() {
            return base.Channel.PingService();
        }
        
        public BrideVan.SolutionCenter.Client.GuardianWebService.ServiceContract GetServiceContract() {
            return base.Channel.GetServiceContract();
        }
        
        public BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoResponse GetServiceInfo(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoRequest Request) {
            return base.Channel.GetServiceInfo(Request);
        }
        
        public BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoResponse GetServicesInfoList(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoRequest Request) {
            return base.Channel.GetServicesInfoList(Request);
        }
        
        public BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionResponse PerformServiceAction(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionRequest Request) {
            return base.Channel.PerformServiceAction(Request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://BrideVan.SolutionCenter", ConfigurationName="GuardianWebService.Guardian", SessionMode=System.ServiceModel.SessionMode.NotAllowed)]
    internal interface Guardian {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BrideVan.SolutionCenter/Guardian/PingService", ReplyAction="http://BrideVan.SolutionCenter/Guardian/PingServiceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BrideVan.SolutionCenter.Client.GuardianWebService.SCWebServiceException), Action="http://BrideVan.SolutionCenter/Guardian/PingServiceSCWebServiceExceptionFault", Name="SCWebServiceException", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices")]
        long PingService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BrideVan.SolutionCenter/Guardian/GetServiceContract", ReplyAction="http://BrideVan.SolutionCenter/Guardian/GetServiceContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BrideVan.SolutionCenter.Client.GuardianWebService.SCWebServiceException), Action="http://BrideVan.SolutionCenter/Guardian/GetServiceContractSCWebServiceExceptionFault", Name="SCWebServiceException", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices")]
        BrideVan.SolutionCenter.Client.GuardianWebService.ServiceContract GetServiceContract();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BrideVan.SolutionCenter/Guardian/GetServiceInfo", ReplyAction="http://BrideVan.SolutionCenter/Guardian/GetServiceInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BrideVan.SolutionCenter.Client.GuardianWebService.SCWebServiceException), Action="http://BrideVan.SolutionCenter/Guardian/GetServiceInfoSCWebServiceExceptionFault", Name="SCWebServiceException", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices")]
        BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoResponse GetServiceInfo(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoRequest Request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BrideVan.SolutionCenter/Guardian/GetServicesInfoList", ReplyAction="http://BrideVan.SolutionCenter/Guardian/GetServicesInfoListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BrideVan.SolutionCenter.Client.GuardianWebService.SCWebServiceException), Action="http://BrideVan.SolutionCenter/Guardian/GetServicesInfoListSCWebServiceExceptionFault", Name="SCWebServiceException", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices")]
        BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoResponse GetServicesInfoList(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceInfoRequest Request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BrideVan.SolutionCenter/Guardian/PerformServiceAction", ReplyAction="http://BrideVan.SolutionCenter/Guardian/PerformServiceActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BrideVan.SolutionCenter.Client.GuardianWebService.SCWebServiceException), Action="http://BrideVan.SolutionCenter/Guardian/PerformServiceActionSCWebServiceExceptionFault", Name="SCWebServiceException", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices")]
        BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionResponse PerformServiceAction(BrideVan.SolutionCenter.Client.GuardianWebService.ServiceActionRequest Request);
    }
}
namespace BrideVan.SolutionCenter.Client.GuardianWebService
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceAction", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian" +
        "")]
    internal enum ServiceAction {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StopService = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartService = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshService = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceActionResponseReturnCode", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian" +
        "")]
    internal enum ServiceActionResponseReturnCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidSecurityToken = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidWebServiceID = -2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceConnectionError = 901,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceGeneralError = 909,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientInternalError = 501,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceInfoResponseReturnCode", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian" +
        "")]
    internal enum ServiceInfoResponseReturnCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidSecurityToken = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidWebServiceID = -2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceConnectionError = 901,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceGeneralError = 909,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientInternalError = 501,
    }
}
namespace BrideVan.SolutionCenter.Client.GuardianWebService
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebServiceStatus", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices" +
        "")]
    internal enum WebServiceStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Offline = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initializing = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initialized = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Online = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Faulted = -1,
    }
}
namespace BrideVan.SolutionCenter.Client.GuardianWebService
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SCWebExceptionType", Namespace="http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices" +
        "")]
    internal enum SCWebExceptionType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Implementation = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Authentication = 3,
    }
}
