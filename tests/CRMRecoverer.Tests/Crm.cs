using System;
using System.ServiceModel;
using System.Windows.Forms;
using CRMRecoverer.Stubs;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace CRMRecoverer.Tests
{
    /// <summary>Fills the CRM stand-in with deleted records and opens MainPage on it.</summary>
    class Crm : IOrganizationService
    {
        public readonly OrganizationServiceStub Service = new OrganizationServiceStub("Test User");

        /// <summary>How many of the next audit queries fail with a service fault.</summary>
        public int FaultsLeft;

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
            Service.Clock = () => DateTime.Today.AddDays(-daysAgo).AddHours(12);
            Service.Create(record);
            Service.Delete(record.LogicalName, record.Id);
            return record;
        }

        /// <summary>A contact and then eleven accounts, each created and deleted in turn.</summary>
        public static Crm TwelveDeletions()
        {
            Crm crm = new Crm();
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
            Ui.WaitFor(() => Ui.Find<ComboBox>(page, "cbEntityDouble").Items.Count > 0);
            return page;
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            if (FaultsLeft > 0 && ((QueryExpression)query).EntityName == "audit")
            {
                FaultsLeft--;
                throw new FaultException<OrganizationServiceFault>(new OrganizationServiceFault { Message = "Service unavailable" }, "Service unavailable");
            }
            return Service.RetrieveMultiple(query);
        }

        public OrganizationResponse Execute(OrganizationRequest request) { return Service.Execute(request); }
        public Guid Create(Entity entity) { return Service.Create(entity); }
        public void Delete(string entityName, Guid id) { Service.Delete(entityName, id); }
        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet) { return Service.Retrieve(entityName, id, columnSet); }
        public void Update(Entity entity) { Service.Update(entity); }
        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Service.Associate(entityName, entityId, relationship, relatedEntities); }
        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Service.Disassociate(entityName, entityId, relationship, relatedEntities); }
    }
}
