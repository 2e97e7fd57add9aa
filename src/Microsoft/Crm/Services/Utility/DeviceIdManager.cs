using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Description;
using System.Xml.Linq;

namespace Microsoft.Crm.Services.Utility
{
    /// <summary>
    /// Gives the device credentials that go with the user's credentials to CRM Online. They are
    /// kept in the user's profile once the device registration service has accepted them.
    /// </summary>
    public static class DeviceIdManager
    {
        /// <summary>The App.config setting that holds the registration service's address.</summary>
        public const string RegistrationUrlSetting = "DeviceRegistrationUrl";

        private const string Characters = "abcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>Where the registered device is stored in the user's profile.</summary>
        public static readonly string DeviceFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "LiveDeviceID", "LiveDevice.xml");

        /// <summary>
        /// Returns the stored device credentials, or registers a new device, stores it and returns
        /// its credentials. A refusal from the service throws a DeviceRegistrationFailedException.
        /// </summary>
        public static ClientCredentials LoadOrRegisterDevice()
        {
            XElement device = File.Exists(DeviceFile) ? XElement.Load(DeviceFile) : RegisterDevice();
            ClientCredentials credentials = new ClientCredentials();
            credentials.UserName.UserName = (string)device.Element("Membername");
            credentials.UserName.Password = (string)device.Element("Password");
            return credentials;
        }

        private static XElement RegisterDevice()
        {
            XElement device = new XElement("Authentication",
                new XElement("Membername", "11" + RandomText(22)),
                new XElement("Password", RandomText(24)));
            XElement request = new XElement("DeviceAddRequest", device);
            XElement response;
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/soap+xml; charset=UTF-8";
                response = XElement.Parse(client.UploadString(ConfigurationManager.AppSettings[RegistrationUrlSetting], request.ToString()));
            }
            if (!(bool)response.Attribute("Success"))
            {
                throw new DeviceRegistrationFailedException((DeviceRegistrationErrorCode)(int)response.Element("Error").Attribute("Code"));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(DeviceFile));
            device.Save(DeviceFile);
            return device;
        }

        private static string RandomText(int length)
        {
            byte[] bytes = new byte[length];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            char[] text = new char[length];
            for (int i = 0; i < length; i++)
            {
                text[i] = Characters[bytes[i] % Characters.Length];
            }
            return new string(text);
        }
    }

    /// <summary>Thrown when the device registration service refuses a device.</summary>
    public class DeviceRegistrationFailedException : Exception
    {
        public DeviceRegistrationFailedException(DeviceRegistrationErrorCode code)
            : base("The device registration service refused the device: " + code)
        {
            RegistrationErrorCode = code;
        }

        public DeviceRegistrationErrorCode RegistrationErrorCode { get; private set; }
    }
}
