using System.Runtime.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum ServiceAppointmentState {
    
    [EnumMember()]
    Open = 0,
    
    [EnumMember()]
    Closed = 1,
    
    [EnumMember()]
    Canceled = 2,
    
    [EnumMember()]
    Scheduled = 3,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum TaskState {
    
    [EnumMember()]
    Open = 0,
    
    [EnumMember()]
    Completed = 1,
    
    [EnumMember()]
    Canceled = 2,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum SharePointDocumentLocationState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum SharePointSiteState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum TransactionCurrencyState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum TransformationMappingState {
    
    [EnumMember()]
    Active = 0,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum UoMScheduleState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum UserQueryState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum WorkflowState {
    
    [EnumMember()]
    Draft = 0,
    
    [EnumMember()]
    Activated = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum SdkMessageProcessingStepState {
    
    [EnumMember()]
    Enabled = 0,
    
    [EnumMember()]
    Disabled = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum msdyn_PostAlbumState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum msdyn_PostConfigState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum msdyn_PostRuleConfigState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum msdyn_wallsavedqueryState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "5.0.9690.3052")]
[DataContract()]
public enum msdyn_wallsavedqueryusersettingsState {
    
    [EnumMember()]
    Active = 0,
    
    [EnumMember()]
    Inactive = 1,
}
