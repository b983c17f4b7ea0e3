namespace UniversalBlogManager.ServiceReference1 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://supportserver.renbezo.com/", ConfigurationName="ServiceReference1.TELRITRASupportServiceSoap")]
    public interface TELRITRASupportServiceSoap {
        
        // CODEGEN: Generating message contract since the wrapper name (ReportError) of message ReportErrorRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/ReportError", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.ReportErrorResponse ReportError(UniversalBlogManager.ServiceReference1.ReportErrorRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ReportError2) of message ReportError2Request does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/ReportError2", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.ReportError2Response ReportError2(UniversalBlogManager.ServiceReference1.ReportError2Request request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetErrors) of message GetErrorsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetErrors", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetErrorsResponse GetErrors(UniversalBlogManager.ServiceReference1.GetErrorsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteError) of message DeleteErrorRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/DeleteError", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.DeleteErrorResponse DeleteError(UniversalBlogManager.ServiceReference1.DeleteErrorRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteErrors) of message DeleteErrorsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/DeleteErrors", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.DeleteErrorsResponse DeleteErrors(UniversalBlogManager.ServiceReference1.DeleteErrorsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetNews) of message GetNewsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetNews", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetNewsResponse GetNews(UniversalBlogManager.ServiceReference1.GetNewsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (AddNews) of message AddNewsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/AddNews", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.AddNewsResponse AddNews(UniversalBlogManager.ServiceReference1.AddNewsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RemoveNewsById) of message RemoveNewsByIdRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/RemoveNewsById", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.RemoveNewsByIdResponse RemoveNewsById(UniversalBlogManager.ServiceReference1.RemoveNewsByIdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RemoveNewsByAppCode) of message RemoveNewsByAppCodeRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/RemoveNewsByAppCode", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeResponse RemoveNewsByAppCode(UniversalBlogManager.ServiceReference1.RemoveNewsByAppCodeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdateNews) of message UpdateNewsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/UpdateNews", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.UpdateNewsResponse UpdateNews(UniversalBlogManager.ServiceReference1.UpdateNewsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CheckForUpdates) of message CheckForUpdatesRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/CheckForUpdates", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.CheckForUpdatesResponse CheckForUpdates(UniversalBlogManager.ServiceReference1.CheckForUpdatesRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetLatestVersion) of message GetLatestVersionRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetLatestVersion", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetLatestVersionResponse GetLatestVersion(UniversalBlogManager.ServiceReference1.GetLatestVersionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UploadPackage) of message UploadPackageRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/UploadPackage", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.UploadPackageResponse UploadPackage(UniversalBlogManager.ServiceReference1.UploadPackageRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CreateProject) of message CreateProjectRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/CreateProject", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.CreateProjectResponse CreateProject(UniversalBlogManager.ServiceReference1.CreateProjectRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetProjects) of message GetProjectsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetProjects", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetProjectsResponse GetProjects(UniversalBlogManager.ServiceReference1.GetProjectsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdateProject) of message UpdateProjectRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/UpdateProject", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.UpdateProjectResponse UpdateProject(UniversalBlogManager.ServiceReference1.UpdateProjectRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteProject) of message DeleteProjectRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/DeleteProject", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.DeleteProjectResponse DeleteProject(UniversalBlogManager.ServiceReference1.DeleteProjectRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CreateSuggestion) of message CreateSuggestionRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/CreateSuggestion", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.CreateSuggestionResponse CreateSuggestion(UniversalBlogManager.ServiceReference1.CreateSuggestionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteSuggestion) of message DeleteSuggestionRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/DeleteSuggestion", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.DeleteSuggestionResponse DeleteSuggestion(UniversalBlogManager.ServiceReference1.DeleteSuggestionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetSuggestions) of message GetSuggestionsRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetSuggestions", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetSuggestionsResponse GetSuggestions(UniversalBlogManager.ServiceReference1.GetSuggestionsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetLicense) of message GetLicenseRequest does not match the default value (GetErrors)
        [System.ServiceModel.OperationContractAttribute(Action="http://supportserver.renbezo.com/GetLicense", ReplyAction="*")]
        UniversalBlogManager.ServiceReference1.GetLicenseResponse GetLicense(UniversalBlogManager.ServiceReference1.GetLicenseRequest request);
    }
}
