// Stand-in for the Windows Live device registration service, which can't be had here. A small
// HTTP service on this machine: it keeps the registered device names in memory, accepts a
// well-formed registration of a new device and refuses the others with the matching
// DeviceRegistrationErrorCode.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Crm.Services.Utility;

namespace CRMRecoverer.Stubs
{
    public class DeviceRegistrationService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Registered device names are kept only in this in-memory set, so they are lost when the
        /// process ends, whereas the real registration service keeps its registrations.
        /// </summary>
        private readonly HashSet<string> _devices = new HashSet<string>();

        /// <summary>Listens on the address of the given service URL, on every path.</summary>
        public DeviceRegistrationService(string url)
        {
            InterfaceEnabled = true;
            _listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>While false, every registration is refused with InterfaceDisabled.</summary>
        public bool InterfaceEnabled { get; set; }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = _listener.GetContext();
                    DeviceRegistrationErrorCode? refusal = Register(new StreamReader(context.Request.InputStream).ReadToEnd());
                    XElement response = new XElement("DeviceAddResponse", new XAttribute("Success", refusal == null));
                    if (refusal != null)
                        response.Add(new XElement("Error", new XAttribute("Code", (int)refusal)));
                    byte[] body = Encoding.UTF8.GetBytes(response.ToString());
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
                // The listener was closed.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private DeviceRegistrationErrorCode? Register(string body)
        {
            if (!InterfaceEnabled)
                return DeviceRegistrationErrorCode.InterfaceDisabled;
            XElement request;
            try
            {
                request = XElement.Parse(body);
            }
            catch (XmlException)
            {
                return DeviceRegistrationErrorCode.InvalidRequestFormat;
            }
            XElement authentication = request.Element("Authentication");
            if (request.Name != "DeviceAddRequest" || authentication == null)
                return DeviceRegistrationErrorCode.InvalidRequestFormat;
            string name = (string)authentication.Element("Membername");
            string password = (string)authentication.Element("Password");
            if (name == null || password == null)
                return DeviceRegistrationErrorCode.MissingDeviceUserNameOrPassword;
            if (password.Length == 0)
                return DeviceRegistrationErrorCode.BlankPassword;
            if (!(name + password).All(char.IsLetterOrDigit))
                return DeviceRegistrationErrorCode.InvalidParameterSyntax;
            lock (_devices)
            {
                if (!_devices.Add(name))
                    return DeviceRegistrationErrorCode.DeviceAlreadyExists;
            }
            return null;
        }
    }
}
