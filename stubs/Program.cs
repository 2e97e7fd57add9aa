// The start for MainPage here: under Mono the sign-in can't hand MainPage a real organization
// service, so this program seeds the CRM stand-in, deletes some records on different days and
// opens MainPage on it. With the argument "registration" it runs the device registration
// stand-in at the address that App.config names instead.
using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Crm.Services.Utility;
using Microsoft.Xrm.Sdk;

namespace CRMRecoverer.Stubs
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "registration")
            {
                string url = ConfigurationManager.AppSettings[DeviceIdManager.RegistrationUrlSetting];
                using (new DeviceRegistrationService(url))
                {
                    Console.WriteLine("Device registration stand-in listening at " + url);
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            Application.EnableVisualStyles();
            // As the sign-in does, MainPage is shown and the message loop is not tied to it, so a
            // Sign Out leaves the new Login open.
            new MainPage(SeededService(), new ProgressBar()).Show();
            Application.Run();
        }

        private static OrganizationServiceStub SeededService()
        {
            OrganizationServiceStub service = new OrganizationServiceStub("John Smith");
            DateTime today = DateTime.Now;
            service.Clock = () => today.AddDays(-10);

            Entity contact = new Entity("contact") { Id = Guid.NewGuid() };
            contact["fullname"] = "Nancy Davolio";
            contact["jobtitle"] = "Sales Representative";
            SetState(contact, 0, "Active", 1, "Active");
            service.Create(contact);

            Entity contoso = new Entity("account") { Id = Guid.NewGuid() };
            contoso["name"] = "Contoso";
            contoso["revenue"] = new Money(125000m);
            contoso["industrycode"] = new OptionSetValue(1);
            contoso.FormattedValues["industrycode"] = "Accounting";
            contoso["primarycontactid"] = new EntityReference("contact", contact.Id) { Name = "Nancy Davolio" };
            SetState(contoso, 0, "Active", 1, "Active");
            service.Create(contoso);

            Entity fabrikam = new Entity("account") { Id = Guid.NewGuid() };
            fabrikam["name"] = "Fabrikam";
            fabrikam["revenue"] = new Money(98000m);
            SetState(fabrikam, 1, "Inactive", 2, "Inactive");
            service.Create(fabrikam);

            Entity task = new Entity("task") { Id = Guid.NewGuid() };
            task["subject"] = "Call back about the renewal";
            task["regardingobjectid"] = new EntityReference("account", contoso.Id) { Name = "Contoso" };
            SetState(task, 0, "Open", 2, "Not Started");
            service.Create(task);

            Entity incident = new Entity("incident") { Id = Guid.NewGuid() };
            incident["title"] = "Printer does not start";
            incident["customerid"] = new EntityReference("account", contoso.Id) { Name = "Contoso" };
            SetState(incident, 0, "Active", 1, "In Progress");
            service.Create(incident);

            service.Clock = () => today.AddDays(-3);
            service.Delete("task", task.Id);
            service.Delete("account", fabrikam.Id);
            service.Clock = () => today.AddDays(-1);
            service.Delete("account", contoso.Id);
            service.Clock = () => today;
            service.Delete("incident", incident.Id);
            service.Clock = () => DateTime.Now;
            return service;
        }

        private static void SetState(Entity record, int state, string stateLabel, int status, string statusLabel)
        {
            record["statecode"] = new OptionSetValue(state);
            record.FormattedValues["statecode"] = stateLabel;
            record["statuscode"] = new OptionSetValue(status);
            record.FormattedValues["statuscode"] = statusLabel;
        }
    }
}
