// Stand-in for the Microsoft Dynamics CRM 2011 organization service, which can't be had here.
// It keeps the records, the audit log and each record's change history in memory and does for
// real the work that MainPage asks of the server. The members that nothing calls throw
// NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;

namespace CRMRecoverer.Stubs
{
    public class OrganizationServiceStub : IOrganizationService
    {
        private const int CreateAction = 1;
        private const int DeleteAction = 3;
        private readonly object _sync = new object();
        private readonly Dictionary<Guid, Entity> _records = new Dictionary<Guid, Entity>();
        // The audit log, oldest first. Each entry's AuditRecord is the audit entity itself.
        private readonly List<AttributeAuditDetail> _audits = new List<AttributeAuditDetail>();
        // For each entity, a value of every attribute its records ever held, to type its metadata.
        private readonly Dictionary<string, Dictionary<string, object>> _attributes = new Dictionary<string, Dictionary<string, object>>();
        private readonly EntityReference _user;

        public OrganizationServiceStub(string userName)
        {
            _user = new EntityReference("systemuser", Guid.NewGuid()) { Name = userName };
            Clock = () => DateTime.Now;
        }

        /// <summary>The time stamped on audit entries.</summary>
        public Func<DateTime> Clock { get; set; }

        public Guid Create(Entity entity)
        {
            lock (_sync)
            {
                Guid id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
                if (_records.ContainsKey(id))
                {
                    throw Fault("Cannot insert duplicate key: " + entity.LogicalName + " With Id = " + id + " already exists");
                }
                Entity record = Copy(entity, new ColumnSet(true));
                record.Id = id;
                Dictionary<string, object> attributes;
                if (!_attributes.TryGetValue(record.LogicalName, out attributes))
                {
                    _attributes[record.LogicalName] = attributes = new Dictionary<string, object>();
                }
                foreach (KeyValuePair<string, object> attribute in record.Attributes)
                {
                    attributes[attribute.Key] = attribute.Value;
                    if (record.FormattedValues.Contains(attribute.Key))
                        continue;
                    // An option set's formatted value here is its number as text, and money uses
                    // this machine's currency format, whereas CRM gives the option's label and the
                    // symbol of the record's currency.
                    if (attribute.Value is OptionSetValue)
                        record.FormattedValues[attribute.Key] = ((OptionSetValue)attribute.Value).Value.ToString();
                    else if (attribute.Value is Money)
                        record.FormattedValues[attribute.Key] = ((Money)attribute.Value).Value.ToString("C");
                }
                _records.Add(id, record);
                WriteAudit(CreateAction, record, null, record);
                return id;
            }
        }

        public void Delete(string entityName, Guid id)
        {
            lock (_sync)
            {
                Entity record;
                if (!_records.TryGetValue(id, out record) || record.LogicalName != entityName)
                {
                    throw Fault(entityName + " With Id = " + id + " Does Not Exist");
                }
                _records.Remove(id);
                WriteAudit(DeleteAction, record, record, null);
            }
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            // Only QueryExpression is accepted; any other query type fails this cast with
            // InvalidCastException, whereas the real service also takes FetchExpression and
            // QueryByAttribute.
            QueryExpression expression = (QueryExpression)query;
            lock (_sync)
            {
                if (expression.EntityName != "audit")
                {
                    // The query's criteria, links and ordering are ignored both here and for the
                    // audit entries below, and paging is ignored here as well, so every record of
                    // the entity comes back; CRM returns only the matching records, ordered and
                    // paged as asked.
                    return new EntityCollection(_records.Values.Where(record => record.LogicalName == expression.EntityName)
                        .Select(record => Copy(record, expression.ColumnSet)).ToList());
                }
                List<Entity> entries = Newest(_audits).Select(audit => Copy(audit.AuditRecord, expression.ColumnSet)).ToList();
                PagingInfo page = expression.PageInfo;
                if (page == null || page.Count <= 0)
                {
                    return new EntityCollection(entries);
                }
                int skip = (page.PageNumber - 1) * page.Count;
                return new EntityCollection(entries.Skip(skip).Take(page.Count).ToList())
                {
                    MoreRecords = entries.Count > skip + page.Count,
                    PagingCookie = "<cookie page=\"" + page.PageNumber + "\" />"
                };
            }
        }

        public OrganizationResponse Execute(OrganizationRequest request)
        {
            lock (_sync)
            {
                RetrieveAuditDetailsRequest auditRequest = request as RetrieveAuditDetailsRequest;
                if (auditRequest != null)
                {
                    AttributeAuditDetail detail = _audits.FirstOrDefault(audit => audit.AuditRecord.Id == auditRequest.AuditId);
                    if (detail == null)
                    {
                        throw Fault("audit With Id = " + auditRequest.AuditId + " Does Not Exist");
                    }
                    RetrieveAuditDetailsResponse response = new RetrieveAuditDetailsResponse();
                    response.Results["AuditDetail"] = Copy(detail);
                    return response;
                }
                RetrieveRecordChangeHistoryRequest historyRequest = request as RetrieveRecordChangeHistoryRequest;
                if (historyRequest != null)
                {
                    AuditDetailCollection history = new AuditDetailCollection();
                    foreach (AttributeAuditDetail detail in Newest(_audits.Where(audit =>
                        ((EntityReference)audit.AuditRecord["objectid"]).Id == historyRequest.Target.Id)))
                    {
                        history.AuditDetails.Add(Copy(detail));
                    }
                    RetrieveRecordChangeHistoryResponse response = new RetrieveRecordChangeHistoryResponse();
                    response.Results["AuditDetailCollection"] = history;
                    return response;
                }
                RetrieveEntityRequest entityRequest = request as RetrieveEntityRequest;
                if (entityRequest != null)
                {
                    Dictionary<string, object> attributes;
                    if (!_attributes.TryGetValue(entityRequest.LogicalName, out attributes))
                    {
                        throw Fault("Could not find entity with name " + entityRequest.LogicalName);
                    }
                    EntityMetadata metadata = new EntityMetadata { LogicalName = entityRequest.LogicalName };
                    // Attributes has no public setter: the real service fills it when the response
                    // is read from the wire.
                    typeof(EntityMetadata).GetProperty("Attributes").SetValue(metadata,
                        attributes.Select(attribute => Describe(attribute.Key, attribute.Value)).Where(attribute => attribute != null).ToArray());
                    RetrieveEntityResponse response = new RetrieveEntityResponse();
                    response.Results["EntityMetadata"] = metadata;
                    return response;
                }
                // Every other request throws NotSupportedException here, whereas the real service
                // handles many more requests.
                throw new NotSupportedException(request.RequestName);
            }
        }

        /// <summary>
        /// Retrieve, Update, Associate and Disassociate all throw NotSupportedException in this
        /// stub, whereas the real service reads, changes and links records.
        /// </summary>
        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet)
        {
            throw new NotSupportedException();
        }

        public void Update(Entity entity)
        {
            throw new NotSupportedException();
        }

        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
        {
            throw new NotSupportedException();
        }

        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
        {
            throw new NotSupportedException();
        }

        private void WriteAudit(int action, Entity record, Entity oldValue, Entity newValue)
        {
            Entity entry = new Entity("audit") { Id = Guid.NewGuid() };
            entry["auditid"] = entry.Id;
            entry["action"] = new OptionSetValue(action);
            entry["objectid"] = record.ToEntityReference();
            entry["userid"] = _user;
            entry["createdon"] = Clock();
            _audits.Add(new AttributeAuditDetail { AuditRecord = entry, OldValue = Copy(oldValue, new ColumnSet(true)), NewValue = Copy(newValue, new ColumnSet(true)) });
        }

        /// <summary>Newest first; of two entries stamped at the same time, the later written first.</summary>
        private static IEnumerable<AttributeAuditDetail> Newest(IEnumerable<AttributeAuditDetail> audits)
        {
            return audits.Reverse().OrderByDescending(audit => (DateTime)audit.AuditRecord["createdon"]);
        }

        private static AttributeMetadata Describe(string logicalName, object value)
        {
            AttributeMetadata metadata;
            if (value is string)
                metadata = new StringAttributeMetadata();
            else if (value is OptionSetValue)
                metadata = logicalName == "statecode" ? new StateAttributeMetadata()
                    : logicalName == "statuscode" ? (AttributeMetadata)new StatusAttributeMetadata() : new PicklistAttributeMetadata();
            else if (value is Money)
                metadata = new MoneyAttributeMetadata();
            else if (value is EntityReference)
                metadata = new LookupAttributeMetadata();
            else if (value is DateTime)
                metadata = new DateTimeAttributeMetadata();
            else if (value is int)
                metadata = new IntegerAttributeMetadata();
            else if (value is bool)
                metadata = new BooleanAttributeMetadata();
            else if (value is Guid)
                metadata = new UniqueIdentifierAttributeMetadata();
            else
                return null;
            metadata.LogicalName = logicalName;
            string label = char.ToUpper(logicalName[0]) + logicalName.Substring(1);
            // The display name is the logical name with its first letter capitalised, always under
            // language 1033, whereas CRM returns the display names configured in the organization.
            metadata.DisplayName = new Label { UserLocalizedLabel = new LocalizedLabel(label, 1033) };
            return metadata;
        }

        private static AttributeAuditDetail Copy(AttributeAuditDetail detail)
        {
            ColumnSet all = new ColumnSet(true);
            return new AttributeAuditDetail { AuditRecord = Copy(detail.AuditRecord, all), OldValue = Copy(detail.OldValue, all), NewValue = Copy(detail.NewValue, all) };
        }

        private static Entity Copy(Entity entity, ColumnSet columns)
        {
            if (entity == null)
                return null;
            Entity copy = new Entity(entity.LogicalName) { Id = entity.Id };
            foreach (KeyValuePair<string, object> attribute in entity.Attributes)
            {
                if (columns.AllColumns || columns.Columns.Contains(attribute.Key))
                {
                    copy[attribute.Key] = attribute.Value;
                    if (entity.FormattedValues.Contains(attribute.Key))
                        copy.FormattedValues[attribute.Key] = entity.FormattedValues[attribute.Key];
                }
            }
            return copy;
        }

        private static FaultException<OrganizationServiceFault> Fault(string message)
        {
            return new FaultException<OrganizationServiceFault>(
                new OrganizationServiceFault { Message = message, Timestamp = DateTime.UtcNow }, new FaultReason(message));
        }
    }
}
