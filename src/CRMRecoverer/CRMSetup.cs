namespace CRMRecoverer {


    /// <summary>
    /// Values start at 1, so a default-initialized CRMSetup (0) matches no named connection kind.
    /// </summary>
    internal enum CRMSetup {
        //
        // Summary:
        //     Specifies Microsoft Dynamics CRM Online.
        Online = 1,
        //
        // Summary:
        //     Specifies Microsoft Dynamics CRM running on premises.
        Onpremise = 2,
        //
        // Summary:
        //     Specifies Microsoft Dynamics CRM using Internet-facing deployment.
        IFD = 3,
    }
}
