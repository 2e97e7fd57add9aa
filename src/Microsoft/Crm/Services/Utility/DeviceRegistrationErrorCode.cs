namespace Microsoft.Crm.Services.Utility
{
    /// <summary>Defines values for different registration errors.</summary>
    public enum DeviceRegistrationErrorCode
    {
        /// <summary>
        /// Default value. This indicates some error has occurred in the SDK code.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// IsIfdEnabled is false.
        /// </summary>
        InterfaceDisabled = 1,
        /// <summary>
        /// Invalid xml request input
        /// </summary>
        InvalidRequestFormat = 3,
        /// <summary>
        /// Client version is not 2007 or later
        /// </summary>
        UnknownClientVersion = 4,
        /// <summary>
        /// Password parameter is an empty string.
        /// </summary>
        BlankPassword = 6,
        /// <summary>
        /// Input does not have username or password
        /// </summary>
        MissingDeviceUserNameOrPassword = 7,
        /// <summary>
        /// Device UserName or password string contains invalid characters
        /// </summary>
        InvalidParameterSyntax = 8,
        /// <summary>
        /// OS credentials used to register a new device contains invalid characters
        /// </summary>
        InvalidCharactersInCredentials = 9,
        /// <summary>
        /// A non-cached code path failed
        /// </summary>
        InternalError = 11,
        /// <summary>
        /// New device is being registered with a pre-existing deviceId
        /// </summary>
        DeviceAlreadyExists = 13
    }
}
