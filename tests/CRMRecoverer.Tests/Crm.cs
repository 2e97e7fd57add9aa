/*
 * Implements IOrganizationService by forwarding every call to the OrganizationServiceStub in
 * Service, so tests can seed deleted records and open MainPage on them. Deleted creates and then
 * deletes a record with the stub's clock set to noon a chosen number of days back, which fixes the
 * time of both operations. RetrieveMultiple and Execute can throw an OrganizationServiceFault for
 * a set number of audit queries or audit detail requests before passing calls through. The
 * counters FaultsLeft and DetailFaultsLeft are set by the tests and go down by one with each fault
 * thrown.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using CRMRecoverer.Stubs;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace CRMRecoverer.Tests
{
    /// <summary>Fills the CRM stand-in with deleted records and opens MainPage on it.</summary>
    class Crm : IOrganizationService
    {
        /// <summary>
        /// Built with "Test User", which later comes back as the UserName of every audit row.
        /// </summary>
        public readonly OrganizationServiceStub Service = new OrganizationServiceStub("Test User");

        /// <summary>How many of the next audit queries fail with a service fault.</summary>
        public int FaultsLeft;

        /// <summary>How many of the next audit detail requests fail with a service fault.</summary>
        public int DetailFaultsLeft;

        /// <summary>
        /// statecode gets state and statuscode gets state + 1, so state 1 gives statuscode 2; a
        /// null state leaves both attributes off the record.
        /// </summary>
        public Entity Deleted(string entity, string attribute, string value, int daysAgo = 0, int? state = 0)
        {
            Entity record = new Entity(entity) { Id = Guid.NewGuid() };
            record[attribute] = value;
            if (state != null)
            {
                record["statecode"] = new OptionSetValue(state.Value);
                record["statuscode"] = new OptionSetValue(state.Value + 1);
            }
            return Deleted(record, daysAgo);
        }

        public Entity Deleted(Entity record, int daysAgo)
        {
            // The clock is set before Create and Delete so both carry today minus daysAgo at 12:00
            // (daysAgo 2 gives two days back at noon); it stays set until the next call.
            Service.Clock = () => DateTime.Today.AddDays(-daysAgo).AddHours(12);
            Service.Create(record);
            Service.Delete(record.LogicalName, record.Id);
            return record;
        }

        /// <summary>A contact and then eleven accounts, each created and deleted in turn.</summary>
        public static Crm TwelveDeletions()
        {
            Crm crm = new Crm();
            // The eleven accounts are deleted before the contact, so the contact's deletion is the
            // last one made.
            for (int i = 1; i <= 11; i++)
            {
                crm.Deleted("account", "name", "Account " + i);
            }
            crm.Deleted("contact", "fullname", "Nancy Davolio");
            return crm;
        }

        public MainPage Open()
        {
            MainPage page = new MainPage(this, new ProgressBar());
            page.Show();
            // Polls until cbEntityDouble holds at least one item, for at most the ten seconds
            // Ui.WaitFor allows.
            Ui.WaitFor(() => Ui.Find<ComboBox>(page, "cbEntityDouble").Items.Count > 0);
            return page;
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            // The cast expects every query to be a QueryExpression; only queries on the audit
            // entity use up FaultsLeft.
            Fail(ref FaultsLeft, ((QueryExpression)query).EntityName == "audit");
            return Service.RetrieveMultiple(query);
        }

        public OrganizationResponse Execute(OrganizationRequest request)
        {
            Fail(ref DetailFaultsLeft, request is RetrieveAuditDetailsRequest);
            return Service.Execute(request);
        }

        /// <summary>
        /// Throws only when applies is true and the counter is above zero, lowering it first; a
        /// counter of 3 makes the next three matching calls fail and later ones pass, while calls
        /// that don't match leave it as it is.
        /// </summary>
        private static void Fail(ref int faultsLeft, bool applies)
        {
            if (faultsLeft > 0 && applies)
            {
                faultsLeft--;
                throw new FaultException<OrganizationServiceFault>(new OrganizationServiceFault { Message = "Service unavailable" }, "Service unavailable");
            }
        }

        /// <summary>
        /// The remaining members forward unchanged to Service.
        /// </summary>
        public Guid Create(Entity entity) { return Service.Create(entity); }
        public void Delete(string entityName, Guid id) { Service.Delete(entityName, id); }
        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet) { return Service.Retrieve(entityName, id, columnSet); }
        public void Update(Entity entity) { Service.Update(entity); }
        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Service.Associate(entityName, entityId, relationship, relatedEntities); }
        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Service.Disassociate(entityName, entityId, relationship, relatedEntities); }
    }
}
