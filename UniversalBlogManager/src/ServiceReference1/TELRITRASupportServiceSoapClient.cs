namespace UniversalBlogManager.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TELRITRASupportServiceSoapClient : System.ServiceModel.ClientBase<UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap>, UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap {
        
        public TELRITRASupportServiceSoapClient() {
        }
        
        public TELRITRASupportServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TELRITRASupportServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TELRITRASupportServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TELRITRASupportServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.ReportErrorResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.ReportError(UniversalBlogManager.ServiceReference1.ReportErrorRequest request) {
            return base.Channel.ReportError(request);
        }
        
        public bool ReportError(string Application, string Version, string ErrorMessage, string StackTrace) {
            UniversalBlogManager.ServiceReference1.ReportErrorRequest inValue = new UniversalBlogManager.ServiceReference1.ReportErrorRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.ReportErrorRequestBody();
            inValue.Body.Application = Application;
            inValue.Body.Version = Version;
            inValue.Body.ErrorMessage = ErrorMessage;
            inValue.Body.StackTrace = StackTrace;
            UniversalBlogManager.ServiceReference1.ReportErrorResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).ReportError(inValue);
            return retVal.Body.ReportErrorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.ReportError2Response UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.ReportError2(UniversalBlogManager.ServiceReference1.ReportError2Request request) {
            return base.Channel.ReportError2(request);
        }
        
        public bool ReportError2(string Application, string Version, string ErrorMessage, string StackTrace, string os) {
            UniversalBlogManager.ServiceReference1.ReportError2Request inValue = new UniversalBlogManager.ServiceReference1.ReportError2Request();
            inValue.Body = new UniversalBlogManager.ServiceReference1.ReportError2RequestBody();
            inValue.Body.Application = Application;
            inValue.Body.Version = Version;
            inValue.Body.ErrorMessage = ErrorMessage;
            inValue.Body.StackTrace = StackTrace;
            inValue.Body.os = os;
            UniversalBlogManager.ServiceReference1.ReportError2Response retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).ReportError2(inValue);
            return retVal.Body.ReportError2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetErrorsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetErrors(UniversalBlogManager.ServiceReference1.GetErrorsRequest request) {
            return base.Channel.GetErrors(request);
        }
        
        public string GetErrors(string password) {
            UniversalBlogManager.ServiceReference1.GetErrorsRequest inValue = new UniversalBlogManager.ServiceReference1.GetErrorsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetErrorsRequestBody();
            inValue.Body.password = password;
            UniversalBlogManager.ServiceReference1.GetErrorsResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetErrors(inValue);
            return retVal.Body.GetErrorsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.DeleteErrorResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.DeleteError(UniversalBlogManager.ServiceReference1.DeleteErrorRequest request) {
            return base.Channel.DeleteError(request);
        }
        
        public void DeleteError(string Password, int id) {
            UniversalBlogManager.ServiceReference1.DeleteErrorRequest inValue = new UniversalBlogManager.ServiceReference1.DeleteErrorRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.DeleteErrorRequestBody();
            inValue.Body.Password = Password;
            inValue.Body.id = id;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).DeleteError(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.DeleteErrorsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.DeleteErrors(UniversalBlogManager.ServiceReference1.DeleteErrorsRequest request) {
            return base.Channel.DeleteErrors(request);
        }
        
        public void DeleteErrors(string Password, string appCode) {
            UniversalBlogManager.ServiceReference1.DeleteErrorsRequest inValue = new UniversalBlogManager.ServiceReference1.DeleteErrorsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.DeleteErrorsRequestBody();
            inValue.Body.Password = Password;
            inValue.Body.appCode = appCode;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).DeleteErrors(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetNewsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetNews(UniversalBlogManager.ServiceReference1.GetNewsRequest request) {
            return base.Channel.GetNews(request);
        }
        
        public string GetNews(string appId) {
            UniversalBlogManager.ServiceReference1.GetNewsRequest inValue = new UniversalBlogManager.ServiceReference1.GetNewsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetNewsRequestBody();
            inValue.Body.appId = appId;
            UniversalBlogManager.ServiceReference1.GetNewsResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetNews(inValue);
            return retVal.Body.GetNewsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.AddNewsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.AddNews(UniversalBlogManager.ServiceReference1.AddNewsRequest request) {
            return base.Channel.AddNews(request);
        }
        
        public void AddNews(string password, string appId, string body, int priority) {
            UniversalBlogManager.ServiceReference1.AddNewsRequest inValue = new UniversalBlogManager.ServiceReference1.AddNewsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.AddNewsRequestBody();
            inValue.Body.password = password;
            inValue.Body.appId = appId;
            inValue.Body.body = body;
            inValue.Body.priority = priority;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).AddNews(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.RemoveNewsByIdResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.RemoveNewsById(UniversalBlogManager.ServiceReference1.RemoveNewsByIdRequest request) {
            return base.Channel.RemoveNewsById(request);
        }
        
        public void RemoveNewsById(string password, int id) {
            UniversalBlogManager.ServiceReference1.RemoveNewsByIdRequest inValue = new UniversalBlogManager.ServiceReference1.RemoveNewsByIdRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.RemoveNewsByIdRequestBody();
            inValue.Body.password = password;
            inValue.Body.id = id;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).RemoveNewsById(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.RemoveNewsByAppCode(UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeRequest request) {
            return base.Channel.RemoveNewsByAppCode(request);
        }
        
        public void RemoveNewsByAppCode(string password, string appCode) {
            UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeRequest inValue = new UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeRequestBody();
            inValue.Body.password = password;
            inValue.Body.appCode = appCode;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).RemoveNewsByAppCode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.UpdateNewsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.UpdateNews(UniversalBlogManager.ServiceReference1.UpdateNewsRequest request) {
            return base.Channel.UpdateNews(request);
        }
        
        public void UpdateNews(string password, int id, string content, int priority) {
            UniversalBlogManager.ServiceReference1.UpdateNewsRequest inValue = new UniversalBlogManager.ServiceReference1.UpdateNewsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.UpdateNewsRequestBody();
            inValue.Body.password = password;
            inValue.Body.id = id;
            inValue.Body.content = content;
            inValue.Body.priority = priority;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).UpdateNews(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.CheckForUpdatesResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.CheckForUpdates(UniversalBlogManager.ServiceReference1.CheckForUpdatesRequest request) {
            return base.Channel.CheckForUpdates(request);
        }
        
        public UniversalBlogManager.ServiceReference1.Update CheckForUpdates(string appIdentifier, string version, bool isBeta) {
            UniversalBlogManager.ServiceReference1.CheckForUpdatesRequest inValue = new UniversalBlogManager.ServiceReference1.CheckForUpdatesRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.CheckForUpdatesRequestBody();
            inValue.Body.appIdentifier = appIdentifier;
            inValue.Body.version = version;
            inValue.Body.isBeta = isBeta;
            UniversalBlogManager.ServiceReference1.CheckForUpdatesResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).CheckForUpdates(inValue);
            return retVal.Body.CheckForUpdatesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetLatestVersionResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetLatestVersion(UniversalBlogManager.ServiceReference1.GetLatestVersionRequest request) {
            return base.Channel.GetLatestVersion(request);
        }
        
        public UniversalBlogManager.ServiceReference1.Update GetLatestVersion(string appIdentifier) {
            UniversalBlogManager.ServiceReference1.GetLatestVersionRequest inValue = new UniversalBlogManager.ServiceReference1.GetLatestVersionRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetLatestVersionRequestBody();
            inValue.Body.appIdentifier = appIdentifier;
            UniversalBlogManager.ServiceReference1.GetLatestVersionResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetLatestVersion(inValue);
            return retVal.Body.GetLatestVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.UploadPackageResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.UploadPackage(UniversalBlogManager.ServiceReference1.UploadPackageRequest request) {
            return base.Channel.UploadPackage(request);
        }
        
        public void UploadPackage(string password, byte[] packageData, string packageName, string appIdentifier, string version, string signature) {
            UniversalBlogManager.ServiceReference1.UploadPackageRequest inValue = new UniversalBlogManager.ServiceReference1.UploadPackageRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.UploadPackageRequestBody();
            inValue.Body.password = password;
            inValue.Body.packageData = packageData;
            inValue.Body.packageName = packageName;
            inValue.Body.appIdentifier = appIdentifier;
            inValue.Body.version = version;
            inValue.Body.signature = signature;
            ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).UploadPackage(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.CreateProjectResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.CreateProject(UniversalBlogManager.ServiceReference1.CreateProjectRequest request) {
            return base.Channel.CreateProject(request);
        }
        
        public bool CreateProject(string password, string appCode, string appName, string description, string team, string link) {
            UniversalBlogManager.ServiceReference1.CreateProjectRequest inValue = new UniversalBlogManager.ServiceReference1.CreateProjectRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.CreateProjectRequestBody();
            inValue.Body.password = password;
            inValue.Body.appCode = appCode;
            inValue.Body.appName = appName;
            inValue.Body.description = description;
            inValue.Body.team = team;
            inValue.Body.link = link;
            UniversalBlogManager.ServiceReference1.CreateProjectResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).CreateProject(inValue);
            return retVal.Body.CreateProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetProjectsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetProjects(UniversalBlogManager.ServiceReference1.GetProjectsRequest request) {
            return base.Channel.GetProjects(request);
        }
        
        public string GetProjects(string password) {
            UniversalBlogManager.ServiceReference1.GetProjectsRequest inValue = new UniversalBlogManager.ServiceReference1.GetProjectsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetProjectsRequestBody();
            inValue.Body.password = password;
            UniversalBlogManager.ServiceReference1.GetProjectsResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetProjects(inValue);
            return retVal.Body.GetProjectsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.UpdateProjectResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.UpdateProject(UniversalBlogManager.ServiceReference1.UpdateProjectRequest request) {
            return base.Channel.UpdateProject(request);
        }
        
        public bool UpdateProject(string password, string appCode, string appName, string description, string team, string link) {
            UniversalBlogManager.ServiceReference1.UpdateProjectRequest inValue = new UniversalBlogManager.ServiceReference1.UpdateProjectRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.UpdateProjectRequestBody();
            inValue.Body.password = password;
            inValue.Body.appCode = appCode;
            inValue.Body.appName = appName;
            inValue.Body.description = description;
            inValue.Body.team = team;
            inValue.Body.link = link;
            UniversalBlogManager.ServiceReference1.UpdateProjectResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).UpdateProject(inValue);
            return retVal.Body.UpdateProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.DeleteProjectResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.DeleteProject(UniversalBlogManager.ServiceReference1.DeleteProjectRequest request) {
            return base.Channel.DeleteProject(request);
        }
        
        public bool DeleteProject(string password, string appCode) {
            UniversalBlogManager.ServiceReference1.DeleteProjectRequest inValue = new UniversalBlogManager.ServiceReference1.DeleteProjectRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.DeleteProjectRequestBody();
            inValue.Body.password = password;
            inValue.Body.appCode = appCode;
            UniversalBlogManager.ServiceReference1.DeleteProjectResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).DeleteProject(inValue);
            return retVal.Body.DeleteProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.CreateSuggestionResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.CreateSuggestion(UniversalBlogManager.ServiceReference1.CreateSuggestionRequest request) {
            return base.Channel.CreateSuggestion(request);
        }
        
        public bool CreateSuggestion(string appCode, string content) {
            UniversalBlogManager.ServiceReference1.CreateSuggestionRequest inValue = new UniversalBlogManager.ServiceReference1.CreateSuggestionRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.CreateSuggestionRequestBody();
            inValue.Body.appCode = appCode;
            inValue.Body.content = content;
            UniversalBlogManager.ServiceReference1.CreateSuggestionResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).CreateSuggestion(inValue);
            return retVal.Body.CreateSuggestionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.DeleteSuggestionResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.DeleteSuggestion(UniversalBlogManager.ServiceReference1.DeleteSuggestionRequest request) {
            return base.Channel.DeleteSuggestion(request);
        }
        
        public bool DeleteSuggestion(string password, int id) {
            UniversalBlogManager.ServiceReference1.DeleteSuggestionRequest inValue = new UniversalBlogManager.ServiceReference1.DeleteSuggestionRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.DeleteSuggestionRequestBody();
            inValue.Body.password = password;
            inValue.Body.id = id;
            UniversalBlogManager.ServiceReference1.DeleteSuggestionResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).DeleteSuggestion(inValue);
            return retVal.Body.DeleteSuggestionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetSuggestionsResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetSuggestions(UniversalBlogManager.ServiceReference1.GetSuggestionsRequest request) {
            return base.Channel.GetSuggestions(request);
        }
        
        public string GetSuggestions(string appCode) {
            UniversalBlogManager.ServiceReference1.GetSuggestionsRequest inValue = new UniversalBlogManager.ServiceReference1.GetSuggestionsRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetSuggestionsRequestBody();
            inValue.Body.appCode = appCode;
            UniversalBlogManager.ServiceReference1.GetSuggestionsResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetSuggestions(inValue);
            return retVal.Body.GetSuggestionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UniversalBlogManager.ServiceReference1.GetLicenseResponse UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap.GetLicense(UniversalBlogManager.ServiceReference1.GetLicenseRequest request) {
            return base.Channel.GetLicense(request);
        }

        public string GetLicense(string licRequestData) {
            UniversalBlogManager.ServiceReference1.GetLicenseRequest inValue = new UniversalBlogManager.ServiceReference1.GetLicenseRequest();
            inValue.Body = new UniversalBlogManager.ServiceReference1.GetLicenseRequestBody();
            inValue.Body.licRequestData = licRequestData;
            UniversalBlogManager.ServiceReference1.GetLicenseResponse retVal = ((UniversalBlogManager.ServiceReference1.TELRITRASupportServiceSoap)(this)).GetLicense(inValue);
            return retVal.Body.GetLicenseResult;
        }
    }
}
