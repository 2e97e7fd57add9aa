/*
 * Lists audit entries with action value 3 from an organization service, lets the user tick rows,
 * and re-creates each ticked record from the old values kept in its change history. Every listing
 * goes through GetAudits. It fetches one page of ten audit ids and passes it to InsertDataInGrid,
 * which makes more service calls per entry, filters by entity and date, and adds rows. The
 * handlers share paging state (_pageNumber, _cookie, _moreRecords, _nextBtnClick) and filter state
 * (_dateChanged, _selectedTab), so each one resets or sets these before its fetch loop. Each loop
 * fetches pages until the grid holds at least ten rows or no page remains.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;
using System.ServiceModel;


namespace CRMRecoverer
{
    public partial class MainPage : Form
    {
        /// <summary>
        /// Placeholder shown first in both entity combos; passed as the entity argument it means no
        /// entity filter. Callers lower-case the combo text, which leaves this value unchanged, so
        /// comparisons with it still hold.
        /// </summary>
        private const string DefaultValueCB = @"-- select --";
        private const string NoAuditRecordFound = @"There are no Audit Records for deletion found";
        private const string RecordAlreadyRecovered = @"Record is already recovered";
        private const string SuccessfullyRestored = @" : Record is successfully restored";
        private const string ResultTotal = @"Total number of records to recover: ";
        private const string ResultSuccessful = @"Successfull Recover: ";
        private const string ResultAlreadyRecovered = @"Already Recovered: ";
        private const string ResultFailed = @"Failed: ";
        private const string PleaseSelectARow = @"Please Select a row";
        private const string NoRecordsFoundSearch = @"There are no matching records with given search criteria";
        private const string NoMoreRecords = @"No more records are there";
        private const string ErrorTitle = @"Error:";
        private const string CRMRecovererTitle = @"CRM Recoverer:";
        private const string EnterValidDate = @"Enter valid date";
        /// <summary>
        /// Set by InsertDataInGrid when a page comes back with no entries. Only the loop in
        /// MainPage_Load checks it; the other loops stop on _moreRecords.
        /// </summary>
        private bool _noRecordFound;
        /// <summary>
        /// Set by GetAudits and InsertDataInGrid whenever they catch an error. Only the recovery
        /// reload and the show-all handler clear it before their fetch loops.
        /// </summary>
        private bool _isError;
        /// <summary>
        /// When true, InsertDataInGrid keeps only entries whose creation date matches the entered
        /// date or dates. The searches set it from their inputs and clear it once their loop ends.
        /// </summary>
        private bool _dateChanged;
        /// <summary>
        /// Rows added since the grid was last cleared. UpdateProgressBar turns it into a bar value
        /// of ten percent per row.
        /// </summary>
        private int _recordCount;
        /// <summary>
        /// Index of the selected tab: 0 for Particular Date, 1 for Date Range. InsertDataInGrid
        /// uses it to choose between SingleDate.Text and the date list as the filter.
        /// </summary>
        private int _selectedTab;
        /// <summary>
        /// Rows added over the form's lifetime. Nothing in this form resets it, so the
        /// no-audit-records message on an empty page appears only while no row has ever been added.
        /// </summary>
        private int _totalRecord;
        /// <summary>
        /// False makes the next GetAudits call start again from page one with no cookie; true makes
        /// it ask for the page after _pageNumber. Every loop sets it to true before fetching
        /// further pages.
        /// </summary>
        private bool _nextBtnClick;
        /// <summary>
        /// Signature used to post ActivateSearch to the form's message queue from the Load handler.
        /// </summary>
        public delegate void CallActivateSearch();
        /// <summary>
        /// Progress bar handed in by the code that creates this form. Rows added with fromPageLoad
        /// true move this bar instead of progressBarGrid.
        /// </summary>
        private ProgressBar _progressBar;
        #region [Properties]

        /// <summary>
        /// Service used for every query, detail request and record creation in this form; only the
        /// constructor sets it.
        /// </summary>
        private IOrganizationService _OrgService { get; set; }
        /// <summary>
        /// Pairs of logical name and record id, one per distinct entity name. ActivateSearch builds
        /// it once, at load, to remove duplicates from the combo list.
        /// </summary>
        private List<string[]> entityDataSource = new List<string[]>();
        /// <summary>
        /// Paging cookie taken from the first page of the current listing; GetAudits sends it with
        /// each later page request.
        /// </summary>
        private string _cookie;
        /// <summary>
        /// Audit entries requested per page; every query built in this form uses it as
        /// PageInfo.Count.
        /// </summary>
        private int _fetchCount = 10;
        /// <summary>
        /// Number of the last page requested. GetAudits raises it before each follow-on request,
        /// and each handler that restarts a listing sets it back to 1.
        /// </summary>
        private int _pageNumber = 1;
        /// <summary>
        /// MoreRecords flag of the last page received. Once it is false, GetAudits returns at once,
        /// and that is what ends every paging loop; caught errors set it false too.
        /// </summary>
        private bool _moreRecords = true;
        #endregion
        /// <summary>
        /// Stores the service and the outer progress bar; no query runs until the Load event.
        /// </summary>
        public MainPage(IOrganizationService orgService, ProgressBar progress)
        {
            InitializeComponent();
            _OrgService = orgService;
            _progressBar = progress;
        }
        /// <summary>
        /// Sets up the grid columns and fills the first set of rows with no filter. Column order
        /// matters: the recover and detail handlers read cells by index, 0 for the check box, 4 for
        /// the audit id and 5 for the details.
        /// </summary>
        private void MainPage_Load(object sender, EventArgs e)
        {
            try
            {
                // BeginInvoke queues ActivateSearch on this form's thread, so the combo list is
                // built only after this handler, first grid fill included, has returned.
                CallActivateSearch callActivateSearch = ActivateSearch;
                BeginInvoke(callActivateSearch);
                // The check box column has no name, so it is reached by index 0. btnRecover_Click
                // treats a row as chosen when this cell parses as true.
                var checkBoxColumn = new DataGridViewCheckBoxColumn();
                GVaudit.Columns.Add(checkBoxColumn);
                GVaudit.Columns.Add("CreatedOn", @"Created On");
                GVaudit.Columns.Add("EntityName", @"Entity Name");
                GVaudit.Columns.Add("UserName", @"User Name");
                GVaudit.Columns.Add("AuditID", @"Audit ID");
                GVaudit.Columns.Add("Details", @"Details");
                GVaudit.AllowUserToAddRows = false;

                // Only audit ids are requested here; InsertDataInGrid resolves each id with a
                // separate detail request.
                var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                // fromPageLoad true sends progress to the bar passed to the constructor rather
                // than the grid's own bar.
                GetAudits(query, DefaultValueCB, null, true);
                if (!_noRecordFound && !_isError)
                {
                    // One page can add anywhere from 0 to 10 rows, so pages are fetched until at
                    // least ten rows show. For example, pages adding 4, 0 and 7 rows take three
                    // requests and leave 11 rows. An empty page or the end of paging stops the
                    // loop sooner.
                    while (GVaudit.Rows.Count < 10 && !_noRecordFound && _moreRecords)
                    {
                        // From here on, each call asks for the next page with the stored cookie
                        // instead of restarting.
                        _nextBtnClick = true;
                        GetAudits(query, DefaultValueCB, null, true);
                    }
                    // The next-set link stays visible unless paging has ended, and an error also
                    // ends it.
                    if(!_moreRecords)
                        lbNextRecords.Visible = false;
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                // Errors raised outside the fetch methods are shown in a window, and the grid
                // keeps whatever rows it already received.
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Fetches one page of audit entries and appends the deleted-record rows to the grid. When
        /// _nextBtnClick is false the query starts from page one with no cookie; otherwise it asks
        /// for the page after _pageNumber using the stored cookie. It does nothing once
        /// _moreRecords is false, so callers loop on _moreRecords to stop. Errors are shown,
        /// recorded in _isError and end the paging rather than thrown, so a failing service does
        /// not keep those loops asking for further pages.
        /// </summary>
        private void GetAudits(QueryExpression query, string selctedEntity, List<string> dates, bool fromPageLoad)
        {
            try
            {
                // Both branches page the same way. They differ only in the fromPageLoad flag
                // passed on, which picks the progress bar.
                if (fromPageLoad)
                {
                    if (_moreRecords)
                    {
                        EntityCollection audits;
                        if (!_nextBtnClick)
                        {
                            // The first page is requested with no cookie. Its cookie is kept as
                            // the running cookie.
                            query.PageInfo.PagingCookie = null; 
                            // The query object is shared across a caller's loop, so the page
                            // number and cookie set on it here are still on it at the next call.
                            audits = _OrgService.RetrieveMultiple(query);
                            _cookie = audits.PagingCookie;
                            // This flag decides whether the next call fetches anything at all.
                            _moreRecords = audits.MoreRecords;
                            InsertDataInGrid(selctedEntity, dates, audits, true);
                        }
                        else
                        {
                            // A later page raises the page number first. For example, after pages
                            // 1 and 2 _pageNumber is 2, and this call requests page 3.
                            query.PageInfo.PagingCookie = _cookie;
                            _pageNumber = _pageNumber + 1;
                            query.PageInfo.PageNumber = _pageNumber;
                            audits = _OrgService.RetrieveMultiple(query);
                            _moreRecords = audits.MoreRecords;
                            InsertDataInGrid(selctedEntity, dates, audits, true);
                        }
                    }
                }
                else
                {
                    if (_moreRecords)
                    {
                        EntityCollection audits;
                        if (!_nextBtnClick)
                        {
                            query.PageInfo.PagingCookie = null;
                            audits = _OrgService.RetrieveMultiple(query);
                            // A search restarted from page one pages on with the cookie of
                            // this response.
                            _cookie = audits.PagingCookie;
                            _moreRecords = audits.MoreRecords;
                            InsertDataInGrid(selctedEntity, dates, audits, false);
                        }
                        else
                        {
                            query.PageInfo.PagingCookie = _cookie;
                            _pageNumber = _pageNumber + 1;
                            query.PageInfo.PageNumber = _pageNumber;
                            audits = _OrgService.RetrieveMultiple(query);
                            _moreRecords = audits.MoreRecords;
                            InsertDataInGrid(selctedEntity, dates, audits, false);
                        }
                    }
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleException(ex);
            }
        }

        /// <summary>
        /// Turns one page of audit entries into grid rows. Each entry costs one
        /// RetrieveAuditDetails call, plus one change-history call when a row is a candidate. A
        /// page of 10 entries may therefore add anywhere from 0 to 10 rows. An error ends the
        /// paging, as a failed page fetch in GetAudits does.
        /// </summary>
        private void InsertDataInGrid(string selctedEntity, List<string> dates, EntityCollection audits, bool fromPageLoad)
        {
            try
            {
                // An empty page is the end signal handled by the else branch below.
                if (audits.Entities.Count > 0)
                {
                    foreach (var audit in audits.Entities)
                    {
                        // One detail request per entry. Its AuditRecord supplies the object, user,
                        // id, action and creation time read below.
                        var auditDetailsRequest = new RetrieveAuditDetailsRequest{AuditId = audit.Id};
                        var auditDetailsResponse =
                            (RetrieveAuditDetailsResponse)_OrgService.Execute(auditDetailsRequest);

                        // objectid points to the audited record. Its logical name is compared with
                        // the entity filter, and its id is used to read the change history.
                        var entityReference = (EntityReference)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["objectid"];
                        // The logical name stays lower case for filtering, while the grid shows it
                        // with a raised first letter, so account becomes Account. An empty name
                        // would make First throw, and the catch below would end the paging.
                        var objectName = entityReference.LogicalName;

                        //for converting the first letter to upper case
                        var innerObjName = (objectName.First()).ToString().ToUpper() + String.Join("", objectName.Skip(1));
                        var entityId = entityReference.Id;
                        var changedBy = (EntityReference)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["userid"];
                        var userName = changedBy.Name;
                        var auditId = (Guid)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["auditid"];
                        var operation = (OptionSetValue)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["action"];
                        // createdon is shown with its full ToString text and compared by its short
                        // date string.
                        var date = (DateTime)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["createdon"];
                        var cols = new ColumnSet(true);
                        // Only entries with action value 3 become candidates; other entries cost
                        // no further calls.
                        if (operation.Value == 3)
                        {
                            // With no date filter, only the entity is checked.
                            if (!_dateChanged)
                            {
                                // The placeholder means every entity. Otherwise the logical name
                                // must equal the lower-cased combo choice.
                                if (selctedEntity == DefaultValueCB)
                                {
                                    // GetEntityDetails returns the empty string when the first
                                    // history entry gives no name, full name, subject or title,
                                    // and such entries get no row.
                                    var details = GetEntityDetails(objectName, entityId);
                                    if (details != string.Empty)
                                    {
                                        // Values follow the column order set in MainPage_Load:
                                        // unticked check box, created on, entity, user, audit id,
                                        // details.
                                        GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                        // The count feeds the progress bar, and UpdateProgressBar
                                        // also adds one to the lifetime total.
                                        _recordCount = _recordCount + 1;
                                        UpdateProgressBar(fromPageLoad);
                                    }
                                }
                                else
                                {
                                    if (objectName == selctedEntity)
                                    {
                                        var details = GetEntityDetails(objectName, entityId);
                                        if (details != string.Empty)
                                        {
                                            GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                            _recordCount = _recordCount + 1;
                                            UpdateProgressBar(fromPageLoad);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Tab 0 compares with the single date box. The calendar handler
                                // fills that box with ToShortDateString, so both sides use the
                                // same current-culture format.
                                if (_selectedTab == 0)
                                {
                                    var selDate = SingleDate.Text;
                                    var auditDate = date.ToShortDateString();
                                    // With the placeholder, any entity on that date matches.
                                    // Otherwise the else branch needs both the entity and the date
                                    // to match.
                                    if (selctedEntity == DefaultValueCB && auditDate == selDate)
                                    {
                                        var details = GetEntityDetails(objectName, entityId);
                                        if (details != string.Empty)
                                        {
                                            GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                            _recordCount = _recordCount + 1;
                                            UpdateProgressBar(fromPageLoad);
                                        }
                                    }
                                    else
                                    {
                                        if (objectName == selctedEntity && auditDate == selDate)
                                        {
                                            var details = GetEntityDetails(objectName, entityId);
                                            if (details != string.Empty)
                                            {
                                                GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                                _recordCount = _recordCount + 1;
                                                UpdateProgressBar(fromPageLoad);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Tab 1 uses the list of short date strings built by
                                    // btnDouble_Click_1 or lbNextRecords_LinkClicked. A null list
                                    // makes Any throw, and the catch below ends the paging.
                                    if (dates.Any())
                                    {
                                        // The list holds each day once, so an entry can match at
                                        // most one date and is added at most once.
                                        foreach (string selDate in dates)
                                        {
                                            var auditDate = date.ToShortDateString();
                                            if (selctedEntity == DefaultValueCB && auditDate == selDate)
                                            {
                                                var details = GetEntityDetails(objectName, entityId);
                                                if (details != string.Empty)
                                                {
                                                    GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                                    _recordCount = _recordCount + 1;
                                                    UpdateProgressBar(fromPageLoad);
                                                }
                                            }
                                            else
                                            {
                                                if (objectName == selctedEntity && auditDate == selDate)
                                                {
                                                    var details = GetEntityDetails(objectName, entityId);
                                                    if (details != string.Empty)
                                                    {
                                                        GVaudit.Rows.Add(false, date.ToString(), innerObjName, userName, auditId.ToString(), details);
                                                        _recordCount = _recordCount + 1;
                                                        UpdateProgressBar(fromPageLoad);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                            }

                        }
                    }


                }
                else
                {
                    // This message appears only if no row has been added in the form's lifetime;
                    // later empty pages stay silent.
                    if (_totalRecord == 0)
                    {
                        MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                        MessageBox.Show(NoAuditRecordFound, CRMRecovererTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                    }
                    // Marks the empty page so the loop in MainPage_Load stops.
                    _noRecordFound = true;
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                _isError = true;
                _moreRecords = false;
                HandleException(ex);
            }
        }

        /// <summary>
        /// Sets a bar to ten percent per row added since the last clear, capped at 100: 3 rows give
        /// 30 and 12 rows give 100. fromPageLoad picks the bar passed to the constructor; otherwise
        /// the grid's own bar is used.
        /// </summary>
        private void UpdateProgressBar(bool fromPageLoad)
        {
            try
            {
                if (fromPageLoad)
                {
                    if (_recordCount * 10 < 100)
                    {
                        _progressBar.Value = _recordCount * 10;

                    }
                    else
                    {
                        _progressBar.Value = 100;
                    }
                }
                else
                {
                    if (_recordCount * 10 < 100)
                        progressBarGrid.Value = _recordCount * 10;
                    else
                        progressBarGrid.Value = 100;
                }
                // Update is called on the passed bar whichever bar was set, so that bar repaints
                // its invalidated area at once while the fetch loops keep the thread busy.
                _progressBar.Update();
                // Counts every row ever added; InsertDataInGrid reads it to decide whether to show
                // the empty-result message.
                _totalRecord = _totalRecord + 1;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
           
        }

        /// <summary>
        /// Builds a short label for a record from the old values kept in its change history: the
        /// value of a string attribute named name, fullname, subject or title. It returns the empty
        /// string when none is found and null after a handled error.
        /// </summary>
        private string GetEntityDetails(string objectname, Guid objectId)
        {
            try
            {
                RetrieveRecordChangeHistoryRequest changeRequest = new RetrieveRecordChangeHistoryRequest();
                changeRequest.Target = new EntityReference(objectname, objectId);
                // One change-history request for each candidate row.
                RetrieveRecordChangeHistoryResponse changeResponse = (RetrieveRecordChangeHistoryResponse)_OrgService.Execute(changeRequest);

                String attributes = string.Empty;

                if (changeResponse.AuditDetailCollection != null)
                {
                    AuditDetailCollection details = changeResponse.AuditDetailCollection;

                    // The break at the end of the loop body means only the first history entry is
                    // ever examined, whatever its type.
                    for (int i = 0; i < details.Count; i++)
                    {
                        if (typeof(AttributeAuditDetail).Name == details[i].GetType().Name)
                        {
                            AttributeAuditDetail detail = details[i] as AttributeAuditDetail;
                            // The entry is used only when it is an attribute detail with old
                            // values and no new values.
                            if (detail.NewValue == null && detail.OldValue != null)
                            {
                                Entity entity = detail.OldValue;
                                string logicalName = entity.LogicalName;
                                // Entity metadata is fetched for each candidate to learn which
                                // attributes are strings. EntityFilters.All requests every
                                // metadata part, though only the attributes are read.
                                RetrieveEntityRequest metadataRequest = new RetrieveEntityRequest
                                {
                                    RetrieveAsIfPublished = true,
                                    LogicalName = logicalName,
                                    EntityFilters = EntityFilters.All
                                };

                                RetrieveEntityResponse metadataResponse = (RetrieveEntityResponse)_OrgService.Execute(metadataRequest);
                                for (int j = 0; j < metadataResponse.EntityMetadata.Attributes.Length; j++)
                                {
                                    AttributeMetadata attributeMetadata = metadataResponse.EntityMetadata.Attributes[j];
                                    // Only string attributes with one of four logical names are
                                    // used. If several exist, each match overwrites the text, so
                                    // the one that comes last in metadata order wins; a record
                                    // whose metadata lists name before title shows its title.
                                    if (attributeMetadata.AttributeType == AttributeTypeCode.String)
                                    {
                                        switch (attributeMetadata.LogicalName)
                                        {
                                            case "name":
                                                // The value is read straight from the old values, so
                                                // it must be present there. A missing key makes the
                                                // indexer throw, and the general catch below returns
                                                // null.
                                                attributes = "Name : " + entity.Attributes[attributeMetadata.LogicalName];
                                                break;
                                            case "fullname":
                                                attributes = "Full Name : " + entity.Attributes[attributeMetadata.LogicalName];
                                                break;
                                            case "subject":
                                                attributes = "Subject : " + entity.Attributes[attributeMetadata.LogicalName];
                                                break;
                                            case "title":
                                                attributes = "Title : " + entity.Attributes[attributeMetadata.LogicalName];
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
                // The empty string here tells InsertDataInGrid to add no row.
                return attributes;
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
                // After the error window is shown, null is returned instead of a label.
                return null;
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
                return null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Re-creates each ticked record from the old values in its change history, then reloads
        /// the first unfiltered set and shows a summary window. Each ticked row makes its own
        /// requests and catches its own errors, so one failing row does not stop the rest.
        /// </summary>
        private void btnRecover_Click(object sender, EventArgs e)
        {
            try
            {
                // With an empty grid the click does nothing at all, not even the select-a-row
                // message.
                if (GVaudit.Rows.Count > 0)
                {
                    var history = new StringBuilder();
                    // counter counts ticked rows that have an audit id and numbers the history
                    // lines; the other three count outcomes.
                    var counter = 0;
                    var successfulRestored = 0;
                    var failedRestored = 0;
                    var recordAlreadyRecovered = 0;
                    string result = null;
                    for (int i = 0; i < GVaudit.Rows.Count; i++)
                    {
                        // The check box cell is null until touched and holds a bool afterwards, so
                        // parsing its text decides whether the row is ticked.
                        if (GVaudit.Rows[i].Cells[0].Value != null)
                        {
                            if (Boolean.Parse(GVaudit.Rows[i].Cells[0].Value.ToString()))
                            {
                                // Rows[i].Index is i itself, so selectedRow is the same row the
                                // loop is on.
                                int rowindex = GVaudit.Rows[i].Index;
                                DataGridViewRow selectedRow = GVaudit.Rows[rowindex];
                                if (selectedRow.Cells["AuditID"].Value != null)
                                {
                                    Guid auditId = Guid.Parse(Convert.ToString(selectedRow.Cells["AuditID"].Value));
                                    // Despite the variable name, this reads column 5, the details
                                    // label, which names the record in each history line.
                                    var user = Convert.ToString(selectedRow.Cells[5].Value);

                                    // With no service, no request is made, yet the row still
                                    // counts toward the total below.
                                    if (_OrgService != null)
                                    {
                                        try
                                        {
                                            RetrieveAuditDetailsRequest auditDetailsRequest = new RetrieveAuditDetailsRequest();
                                            auditDetailsRequest.AuditId = auditId;

                                            // The audit id is resolved again to the audited
                                            // record, the same way InsertDataInGrid does.
                                            RetrieveAuditDetailsResponse auditDetailsResponse = (RetrieveAuditDetailsResponse)_OrgService.Execute(auditDetailsRequest);

                                            EntityReference entityReference = (EntityReference)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["objectid"];

                                            var entityId = entityReference.Id;
                                            var objectName = entityReference.LogicalName;


                                            RetrieveRecordChangeHistoryRequest changeRequest = new RetrieveRecordChangeHistoryRequest();
                                            changeRequest.Target = new EntityReference(objectName, entityId);
                                            RetrieveRecordChangeHistoryResponse changeResponse = (RetrieveRecordChangeHistoryResponse)_OrgService.Execute(changeRequest);



                                            if (changeResponse.AuditDetailCollection != null)
                                            {
                                                AuditDetailCollection details = changeResponse.AuditDetailCollection;
                                                // Unlike GetEntityDetails, this loop skips entries
                                                // of other kinds until it finds an attribute detail
                                                // with old values and no new values, and stops after
                                                // handling that one.
                                                for (int j = 0; j < details.Count; j++)
                                                {
                                                    if (typeof(AttributeAuditDetail).Name == details[j].GetType().Name)
                                                    {
                                                        AttributeAuditDetail detail = details[j] as AttributeAuditDetail;
                                                        if (detail.NewValue == null && detail.OldValue != null)
                                                        {
                                                            Entity entity = detail.OldValue;

                                                            // A query with no columns and no criteria returns
                                                            // the ids of that entity's records. Only the records
                                                            // in this single response are compared.
                                                            QueryExpression qe = new QueryExpression(entity.LogicalName);


                                                            EntityCollection ecol = _OrgService.RetrieveMultiple(qe);

                                                            // A record with the same id already exists, so
                                                            // nothing is created and the row counts as already
                                                            // recovered.
                                                            int count = CheckExists(entity, ecol);
                                                            if (count > 0)
                                                            {
                                                                history.Append((counter + 1) + ") " + entity.LogicalName + " : " + RecordAlreadyRecovered + Environment.NewLine);
                                                                recordAlreadyRecovered = recordAlreadyRecovered + 1;
                                                                auditId = Guid.Empty;
                                                                break;
                                                            }

                                                            auditId = Guid.Empty;
                                                            // statecode must be among the old values. If it is
                                                            // absent, the indexer throws and the row is counted
                                                            // as failed.
                                                            var state = ((OptionSetValue)(entity.Attributes["statecode"])).Value;
                                                            // State 0 is created as it was. Any other state is
                                                            // first set to statecode 0 and statuscode 1 on the
                                                            // old-values entity, then created.
                                                            if (state == 0)
                                                            {
                                                                
                                                                _OrgService.Create(entity);
                                                                history.Append((counter + 1) + ") " + user + SuccessfullyRestored + Environment.NewLine);
                                                                successfulRestored = successfulRestored + 1;
                                                            }
                                                            else
                                                            {
                                                                entity.Attributes["statecode"] = new OptionSetValue(0);
                                                                entity.Attributes["statuscode"] = new OptionSetValue(1);
                                                                _OrgService.Create(entity);
                                                                history.Append((counter + 1) + ") " + user + SuccessfullyRestored + Environment.NewLine);
                                                                successfulRestored = successfulRestored + 1;
                                                            }

                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (FaultException<OrganizationServiceFault> ex)
                                        {
                                            // Service faults and other errors are recorded for the
                                            // row with their detail text, and the loop goes on
                                            // with the next row.
                                            history.Append((counter + 1) + ") " + user + "( Failed )" + Environment.NewLine + ex.Detail + Environment.NewLine);
                                            failedRestored = failedRestored + 1;
                                        }
                                        catch (Exception ex)
                                        {
                                            history.Append((counter + 1) + ") " + user + "( Failed )" + Environment.NewLine + ex.Message + Environment.NewLine);
                                            failedRestored = failedRestored + 1;
                                        }
                                    }
                                    // Counted even when no matching history entry was found, so
                                    // the total can exceed the sum of the outcomes. For example, 3
                                    // ticked rows giving 1 restored, 1 already recovered and 1
                                    // with no such entry report a total of 3 against outcomes
                                    // adding to 2.
                                    counter = counter + 1;

                                    
                                }
                                else
                                {
                                    // A ticked row with no audit id adds a history line but is not
                                    // counted.
                                    history.Append((counter + 1) + ") Empty row" + Environment.NewLine);
                                }
                            }
                        }
                    }
                    // With no ticked row, nothing is reloaded and the user is asked to select one.
                    if (counter > 0)
                    {
                        // Paging is reset so the reload starts again from page one with no cookie.
                        _recordCount = 0;
                        _moreRecords = true;
                        _nextBtnClick = false;
                        _pageNumber = 1;
                        progressBarGrid.Visible = true;
                        ClearData();
                        var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        _noRecordFound = false;
                        _isError = false;
                        // The reload applies no entity filter. A date filter applies only if
                        // _dateChanged is still set, and each search clears it once its loop ends.
                        GetAudits(query, DefaultValueCB, null, false);

                        if (_moreRecords)
                        {
                            if (!_isError)
                            {
                                // Same fill rule as at load: pages are fetched until at least ten
                                // rows show or no more pages remain.
                                while (GVaudit.Rows.Count < 10 && _moreRecords)
                                {
                                    _nextBtnClick = true;
                                    GetAudits(query, DefaultValueCB, null, false);
                                }
                            }
                        }
                        // result starts as null. Concatenating a string to null gives that string,
                        // so the summary begins with this line.
                        result += "Result: " + Environment.NewLine;
                        result += ResultTotal + counter;
                        result += Environment.NewLine;
                        result += ResultSuccessful + successfulRestored;
                        result += Environment.NewLine;
                        result += ResultAlreadyRecovered + recordAlreadyRecovered;
                        result += Environment.NewLine;
                        result += ResultFailed + failedRestored;
                        // The summary text and the per-row history go to the same window type used
                        // for errors. Its linkLabel1 and label1 children are looked up by name.
                        var errorDetails = new ErrorWindow(result, history.ToString());
                        errorDetails.Text = @"CRM Recoverer: Results";
                        errorDetails.Controls["linkLabel1"].Visible = false;
                        errorDetails.Controls["label1"].Visible = true;
                        errorDetails.Show();
                        errorDetails.Update();
                        // The next-set link follows the state of paging after the reload.
                        if (!_moreRecords)
                        {
                            lbNextRecords.Visible = false;
                        }
                        else
                        {
                            lbNextRecords.Visible = true;
                        }
                        progressBarGrid.Visible = false;
                        // The first-set link is hidden because the grid now shows the unfiltered
                        // first set.
                        lbAllSingleSearch.Visible = false;
                    }
                    else
                    {
                        MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                        MessageBox.Show(PleaseSelectARow, CRMRecovererTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                    }
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Counts the records in the collection whose id equals the entity's id. 0 means none; a
        /// count above 1 would mean duplicates.
        /// </summary>
        private static int CheckExists(Entity entity, EntityCollection entColl)
        {
            return entColl.Entities.Count(item => item.Id == entity.Id);
        }
        /// <summary>
        /// Runs a search on the Particular Date tab, with an optional date from SingleDate and an
        /// optional entity from cbSelectEntity, always starting from page one.
        /// </summary>
        private void btnSingleSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the grid also zeroes the row count, so the grid's bar restarts from 0.
                ClearData();
                SingleCalendar1.Visible = false;
                CalendarTo.Visible = false;
                CalendarFrom.Visible = false;
                _recordCount = 0;
                _moreRecords = true;
                _nextBtnClick = false;
                _pageNumber = 1;
                // Shows the link that returns to the unfiltered first set.
                lbAllSingleSearch.Visible = true;
                progressBarGrid.Visible = true;
                // An empty date box leaves the flag unchanged. The tab change handler and the end
                // of each search are what clear it.
                if(SingleDate.Text != string.Empty)
                    _dateChanged = true;
                // The flag is cleared just before the check, so the block below always runs.
                _noRecordFound = false;
                if (!_noRecordFound)
                {
                    // SelectedItem is null until ActivateSearch has filled the combo. ToString
                    // then throws, and the general catch shows the error.
                    if (cbSelectEntity.SelectedItem.ToString() == DefaultValueCB)
                    {
                        var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, DefaultValueCB, null, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, DefaultValueCB, null, false);
                        }
                    }
                    else
                    {
                        // The combo shows the name with a raised first letter. Lower-casing it
                        // gives back the logical name used for the match, so Contact becomes
                        // contact.
                        var selectedEnt = cbSelectEntity.SelectedItem.ToString().ToLower();
                        var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, selectedEnt, null, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, selectedEnt, null, false);
                        }
                    
                    }
                }
                // _dateChanged is cleared after the search, so the reloads after a recovery or
                // "show all" apply no date filter; the next set takes it again from the inputs.
                _dateChanged = false;
                progressBarGrid.Visible = false;
                // An empty grid here means nothing matched in any page read up to the last one.
                if (GVaudit.Rows.Count == 0)
                {
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(NoRecordsFoundSearch, CRMRecovererTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                }
                // The next-set link stays available only while more pages remain.
                if (!_moreRecords)
                {
                    lbNextRecords.Visible = false;
                }
                else
                {
                    lbNextRecords.Visible = true;
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Empties all date boxes and puts both combos back on the placeholder. Show-all calls it,
        /// and so does the next-set handler once paging runs out.
        /// </summary>
        private void ClearSearch()
        {
            txtDateTo.Text = string.Empty;
            txtDateFrom.Text = string.Empty;
            SingleDate.Text = string.Empty;
            cbSelectEntity.SelectedItem = DefaultValueCB;
            cbEntityDouble.SelectedItem = DefaultValueCB;
        }

        /// <summary>
        /// Runs a search on the Date Range tab. A from date and a to date give every day between
        /// them inclusive, either date alone gives that single day, and neither gives no date
        /// filter. The days reach InsertDataInGrid as short date strings.
        /// </summary>
        private void btnDouble_Click_1(object sender, EventArgs e)
        {
            try
            {
                ClearData();
                _recordCount = 0;
                _moreRecords = true;
                _nextBtnClick = false;
                _pageNumber = 1;
                lbAllSingleSearch.Visible = true;
                // The flag follows whether either box holds a date.
                if (txtDateFrom.Text == string.Empty && txtDateTo.Text == string.Empty)
                    _dateChanged = false;
                else
                    _dateChanged = true;
                progressBarGrid.Visible = true;
                _noRecordFound = false;
                // Lower-casing the placeholder leaves it unchanged, so the comparisons with
                // DefaultValueCB below still hold. A null SelectedItem throws here, before any
                // query runs.
                string selectedEnt = cbEntityDouble.SelectedItem.ToString().ToLower();
               
                if (txtDateFrom.Text != string.Empty && txtDateTo.Text != string.Empty)
                {
                    if (!_noRecordFound)
                    {
                        // The calendar handlers fill the boxes with ToShortDateString, and Parse
                        // reads them back under the same current culture.
                        DateTime fromDate = DateTime.Parse(txtDateFrom.Text);
                        DateTime toDate = DateTime.Parse(txtDateTo.Text);
                        var fromDt = fromDate;
                        var dts = new List<string>();
                        if (selectedEnt == DefaultValueCB)
                        {
                            // A later to date lists each day from the from date up to it. A
                            // two-day gap gives Days values 2, 1 and 0, so three dates are added
                            // and the loop stops at -1.
                            if ((toDate.Date - fromDt.Date).Days > 0)
                            {
                                while ((toDate.Date - fromDt.Date).Days >= 0)
                                {
                                    dts.Add(fromDt.ToShortDateString());
                                    fromDt = fromDt.AddDays(1);
                                }
                                var query = new QueryExpression("audit")
                                {
                                    PageInfo = new PagingInfo(),
                                    ColumnSet = new ColumnSet("auditid")
                                };
                                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                                GetAudits(query, DefaultValueCB, dts, false);
                                while (GVaudit.Rows.Count < 10 && _moreRecords)
                                {
                                    _nextBtnClick = true; 
                                    GetAudits(query, DefaultValueCB, dts, false);
                                }
                            }
                            else if (toDate.Date.Equals(fromDate.Date))
                            {
                                dts.Add(fromDt.ToShortDateString());
                                var query = new QueryExpression("audit")
                                {
                                    PageInfo = new PagingInfo(),
                                    ColumnSet = new ColumnSet("auditid")
                                };
                                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                                GetAudits(query, DefaultValueCB, dts, false);
                                while (GVaudit.Rows.Count < 10 && _moreRecords)
                                {
                                    _nextBtnClick = true;
                                    GetAudits(query, DefaultValueCB, dts, false);
                                }
                            }
                            else
                            {
                                // A to date before the from date shows an error and runs no query,
                                // so the grid stays cleared.
                                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                                MessageBox.Show(EnterValidDate, ErrorTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                            }
                        }
                        else
                        {
                            // Same day lists as above, with the entity filter added.
                            if ((toDate.Date - fromDt.Date).Days > 0)
                            {
                                while ((toDate.Date - fromDt.Date).Days >= 0)
                                {
                                    dts.Add(fromDt.ToShortDateString());
                                    fromDt = fromDt.AddDays(1);
                                }
                                var query = new QueryExpression("audit")
                                {
                                    PageInfo = new PagingInfo(),
                                    ColumnSet = new ColumnSet("auditid")
                                };
                                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                                GetAudits(query, selectedEnt, dts, false);
                                while (GVaudit.Rows.Count < 10 && _moreRecords)
                                {
                                    _nextBtnClick = true;
                                    GetAudits(query, selectedEnt, dts, false);
                                }
                            }
                            else if (toDate.Date.Equals(fromDate.Date))
                            {
                                dts.Add(fromDt.ToShortDateString());
                                var query = new QueryExpression("audit")
                                {
                                    PageInfo = new PagingInfo(),
                                    ColumnSet = new ColumnSet("auditid")
                                };
                                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                                GetAudits(query, selectedEnt, dts, false);
                                while (GVaudit.Rows.Count < 10 && _moreRecords)
                                {
                                    _nextBtnClick = true;
                                    GetAudits(query, selectedEnt, dts, false);
                                }
                            }
                            else
                            {
                                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                                MessageBox.Show(EnterValidDate, ErrorTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                            }
                        }
                    }
                }
                else if (txtDateFrom.Text != string.Empty && txtDateTo.Text == string.Empty)
                {
                    var dts = new List<string>();
                    DateTime fromDate = DateTime.Parse(txtDateFrom.Text);
                    dts.Add(fromDate.ToShortDateString());
                    if (selectedEnt == DefaultValueCB)
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, DefaultValueCB, dts, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, DefaultValueCB, dts, false);
                        }
                    }
                    else
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, selectedEnt, dts, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, selectedEnt, dts, false);
                        }
                    }
                }
                else if (txtDateFrom.Text == string.Empty && txtDateTo.Text != string.Empty)
                {
                    var dts = new List<string>();
                    DateTime toDate = DateTime.Parse(txtDateTo.Text);
                    dts.Add(toDate.ToShortDateString());
                    if (selectedEnt == DefaultValueCB)
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, DefaultValueCB, dts, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, DefaultValueCB, dts, false);
                        }
                    }
                    else
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, selectedEnt, dts, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, selectedEnt, dts, false);
                        }
                    }
                }
                else
                {
                    // With neither box set, null is passed as the date list. _dateChanged is false
                    // here, so InsertDataInGrid never reads the list.
                    if (selectedEnt == DefaultValueCB)
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, DefaultValueCB, null, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, DefaultValueCB, null, false);
                        }
                    }
                    else
                    {
                        var query = new QueryExpression("audit")
                        {
                            PageInfo = new PagingInfo(),
                            ColumnSet = new ColumnSet("auditid")
                        };
                        query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                        query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                        GetAudits(query, selectedEnt, null, false);
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, selectedEnt, null, false);
                        }
                    }
                }
                // Cleared so that later reloads apply no date filter, as after the single-date
                // search.
                _dateChanged = false;
                progressBarGrid.Visible = false;
                if (GVaudit.Rows.Count == 0)
                {
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(NoRecordsFoundSearch, CRMRecovererTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                }
                if (!_moreRecords)
                {
                    lbNextRecords.Visible = false;
                }
                else
                {
                    lbNextRecords.Visible = true;
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Returns to the unfiltered first set. It resets and fills the grid the same way as after
        /// a recovery, then clears the search inputs and hides this link.
        /// </summary>
        private void lbAllSingleSearch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ClearData();
                SingleCalendar1.Visible = false;
                CalendarTo.Visible = false;
                CalendarFrom.Visible = false;
                _moreRecords = true;
                _nextBtnClick = false;
                _pageNumber = 1;
                progressBarGrid.Visible = true;
                var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                _noRecordFound = false;
                // _isError is cleared so that an earlier error does not stop the fill loop below.
                _isError = false;
                GetAudits(query, DefaultValueCB, null, false);
                if (_moreRecords)
                {
                    if (!_isError)
                    {
                        while (GVaudit.Rows.Count < 10 && _moreRecords)
                        {
                            _nextBtnClick = true;
                            GetAudits(query, DefaultValueCB, null, false);
                        }
                    }
                }
                if (!_moreRecords)
                {
                    lbNextRecords.Visible = false;
                }
                else
                {
                    lbNextRecords.Visible = true;
                }
                progressBarGrid.Visible = false;
                lbAllSingleSearch.Visible = false;
                // The inputs are cleared after loading, so the next-set link then pages through
                // the unfiltered list.
                ClearSearch();
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
        /// <summary>
        /// Builds the entity list for both combos from every audit entry with action value 3. It is
        /// posted to the form's thread at load, so it runs after the first grid page is loaded.
        /// </summary>
        private void ActivateSearch()
        {
            try
            {
                // No PageInfo is set, so only the single response of audit entries is scanned;
                // entries beyond it never reach the combos.
                var query = new QueryExpression("audit") ;
                query.ColumnSet.AddColumn("objectid");
                query.ColumnSet.AddColumn("action");
                var entCol = _OrgService.RetrieveMultiple(query);
                var ent = new List<string[]>();
               

                RetrieveAuditDetailsRequest auditDetailsRequest; RetrieveAuditDetailsResponse auditDetailsResponse; EntityReference entityReference; string objectName; Guid entityId; OptionSetValue operation;
                foreach (var audit in entCol.Entities)
                {
                    // One detail request per entry supplies the object reference and the action.
                    auditDetailsRequest = new RetrieveAuditDetailsRequest { AuditId = audit.Id };
                    auditDetailsResponse =
                        (RetrieveAuditDetailsResponse)_OrgService.Execute(auditDetailsRequest);

                    entityReference = (EntityReference)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["objectid"];
                    objectName = entityReference.LogicalName;
                    entityId = entityReference.Id;
                    operation = (OptionSetValue)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["action"];
                    // Each match adds a pair of logical name and record id, and the same name may
                    // appear many times.
                    if (operation.Value == 3)
                    {
                        ent.Add(new [] { objectName , entityId.ToString()});

                    }
                }
                var entity = new List<string>();
                entity.Add(DefaultValueCB);
                // First throws when no entry matched. The catch then shows the error, and the
                // combos stay unfilled.
                var nv = ent.First();
                // Seeding with the first pair means the loop below skips it as already present.
                entityDataSource.Add(nv);
                var innerfirstObjName = (nv[0].First()).ToString().ToUpper() + String.Join("", nv[0].Skip(1));
                entity.Add(innerfirstObjName);
                // Keeps the first pair seen for each logical name. For example, account, contact,
                // account gives the placeholder, Account and Contact, in that order.
                for (int i = 0; i < ent.Count; i++)
                {
                    var noMatch = true;
                    for (int j = 0; j < entityDataSource.Count; j++)
                    {
                        if (ent[i][0] == entityDataSource[j][0])
                        {
                            noMatch = false;
                            break;
                        }
                    }
                    if (noMatch)
                    {
                        var objetName = ent[i][0];
                        var innerObjName = (objetName.First()).ToString().ToUpper() + String.Join("", objetName.Skip(1));
                        entityDataSource.Add(ent[i]);
                        entity.Add(innerObjName);
                    }
                }
                // Both combos are given the same list object.
                cbSelectEntity.DataSource = entity;
                cbEntityDouble.DataSource = entity;
              
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

        }

        /// <summary>
        /// Records the tab and clears the inputs of the other tab, so a later next-set request
        /// reads only the inputs of the tab now shown.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedTab = tabControl1.SelectedIndex;
            if (_selectedTab == 0)
            {
                txtDateFrom.Text = string.Empty;
                txtDateTo.Text = string.Empty;
                cbEntityDouble.SelectedItem = DefaultValueCB;
            }
            else 
            {
                SingleDate.Text = string.Empty;
                cbSelectEntity.SelectedItem = DefaultValueCB;
            }
            // Switching tabs drops any date filter in force and closes any open calendar.
            _dateChanged = false;
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        /// <summary>
        /// Shows the next set of rows by continuing the current paging: GetAudits asks for the page
        /// after _pageNumber with the stored cookie. The filters are rebuilt from whatever inputs
        /// are still filled, because the searches clear their date flag when they finish.
        /// </summary>
        private void lbNextRecords_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ClearData();
                _recordCount = 0;
                lbAllSingleSearch.Visible = true;
                progressBarGrid.Visible = true;
                // Set before any fetch, so every call in the loop below continues the paging
                // instead of restarting it.
                _nextBtnClick = true;
                var dts = new List<string>();
                DateTime fromDate, toDate;
                // The range boxes give the same day list as in btnDouble_Click_1. A to date before
                // the from date gives an empty list and so no date filter.
                if (txtDateFrom.Text != string.Empty && txtDateTo.Text != string.Empty)
                {
                    fromDate = DateTime.Parse(txtDateFrom.Text);
                    toDate = DateTime.Parse(txtDateTo.Text);
                    var fromDt = fromDate;
                    if ((toDate.Date - fromDt.Date).Days > 0)
                    {
                        while ((toDate.Date - fromDt.Date).Days >= 0)
                        {
                            dts.Add(fromDt.ToShortDateString());
                            fromDt = fromDt.AddDays(1);

                        }
                    }
                    else if (toDate.Date.Equals(fromDate.Date))
                    {
                        dts.Add(fromDt.ToShortDateString());

                    }
                }
                else if (txtDateFrom.Text != string.Empty || txtDateTo.Text != string.Empty)
                    dts.Add(DateTime.Parse(txtDateFrom.Text != string.Empty ? txtDateFrom.Text : txtDateTo.Text).ToShortDateString());
                // As in the searches, the date filter applies while a date is given.
                _dateChanged = SingleDate.Text != string.Empty || dts.Any();
                // When both combos hold a choice, the range tab's combo wins. The tab change
                // handler resets the other tab's combo, so normally only one does.
                var selectEnt = DefaultValueCB;
                if (cbSelectEntity.SelectedItem != null)
                {
                    if (cbSelectEntity.SelectedItem.ToString() != DefaultValueCB)
                    {
                        selectEnt = cbSelectEntity.SelectedItem.ToString().ToLower();

                    }
                }
                if (cbEntityDouble.SelectedItem != null)
                {
                    if (cbEntityDouble.SelectedItem.ToString() != DefaultValueCB)
                    {
                        selectEnt = cbEntityDouble.SelectedItem.ToString().ToLower();

                    }
                }

                // The page number set here is replaced inside GetAudits, which raises _pageNumber
                // before each request.
                var query = new QueryExpression("audit") { PageInfo = new PagingInfo(), ColumnSet = new ColumnSet("auditid") };
                query.PageInfo.Count = _fetchCount; // How many records are fetched in one time.
                query.PageInfo.PageNumber = _pageNumber; // Page Number of the records to be retrieved.
                // The loop runs only while more pages remain, with no first fetch before it.
                // fromPageLoad is true, so progress goes to the bar passed to the constructor, not
                // the grid's own bar.
                while (GVaudit.Rows.Count < 10 && _moreRecords)
                {
                    GetAudits(query, selectEnt, dts, true);
                }
                _dateChanged = false;
                // When paging ends, the inputs are cleared and the link is hidden, while the grid
                // still shows the rows of this last set.
                if (!_moreRecords)
                {
                    lbNextRecords.Visible = false;
                    ClearSearch();
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(NoMoreRecords, CRMRecovererTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                }

                progressBarGrid.Visible = false;
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Removes all rows and zeroes the row count that drives the progress bars.
        /// </summary>
        private void ClearData()
        {
            GVaudit.Rows.Clear();
            GVaudit.Refresh();
            _recordCount = 0;
        }

     
        /// <summary>
        /// Opens a new login window and then closes this one.
        /// </summary>
        private void llSignOut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var login = new Login();
            login.Show();
            Close();
        }

        private void GVaudit_DoubleClick(object sender, EventArgs e)
        {
       

        }

        /// <summary>
        /// Opens a window listing every stored old value of the record behind the selected row,
        /// found through the audit id in column 4.
        /// </summary>
        private void GVaudit_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (GVaudit.SelectedCells.Count > 0)
                {
                    // Uses the row of the first selected cell, not the row index carried by the
                    // event.
                    int selectedrowindex = GVaudit.SelectedCells[0].RowIndex;
                    if (GVaudit.Rows[selectedrowindex].Cells[4].Value != null)
                    {
                        var auditId = new Guid(GVaudit.Rows[selectedrowindex].Cells[4].Value.ToString());

                        List<string[]> tuples = GetAllEntityAttributeData(auditId);
                        var entityDetails = new EntityDetails(tuples);
                        entityDetails.Show();
                    }
                }
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Returns label and value pairs for the old values of the record behind an audit entry,
        /// taken from the first entry of its change history. Labels are user-localized display
        /// names, or logical names when none exists. Only service faults are caught here, returning
        /// null; other errors reach the caller's handlers.
        /// </summary>
        private List<string[]> GetAllEntityAttributeData(Guid auditId)
        {
            try
            {
                List<string[]> myList = new List<string[]>();
                RetrieveAuditDetailsRequest auditDetailsRequest = new RetrieveAuditDetailsRequest();
                auditDetailsRequest.AuditId = auditId;

                RetrieveAuditDetailsResponse auditDetailsResponse = (RetrieveAuditDetailsResponse)_OrgService.Execute(auditDetailsRequest);

                EntityReference entityReference = (EntityReference)auditDetailsResponse.AuditDetail.AuditRecord.Attributes["objectid"];
                var objectName = entityReference.LogicalName;

                var entityId = entityReference.Id;

                RetrieveRecordChangeHistoryRequest changeRequest = new RetrieveRecordChangeHistoryRequest();
                changeRequest.Target = new EntityReference(objectName, entityId);
                RetrieveRecordChangeHistoryResponse changeResponse = (RetrieveRecordChangeHistoryResponse)_OrgService.Execute(changeRequest);

                if (changeResponse.AuditDetailCollection != null)
                {
                    AuditDetailCollection details = changeResponse.AuditDetailCollection;

                    for (int i = 0; i < details.Count; i++)
                    {
                        if (typeof(AttributeAuditDetail).Name == details[i].GetType().Name)
                        {
                            AttributeAuditDetail detail = details[i] as AttributeAuditDetail;
                            if (detail.NewValue == null && detail.OldValue != null)
                            {
                                Entity entity = detail.OldValue;
                                string logicalName = entity.LogicalName;
                                // Only attribute metadata is needed here, so
                                // EntityFilters.Attributes is enough.
                                RetrieveEntityRequest metadataRequest = new RetrieveEntityRequest
                                {
                                    RetrieveAsIfPublished = true,
                                    LogicalName = logicalName,
                                    EntityFilters = EntityFilters.Attributes
                                };

                                RetrieveEntityResponse metadataResponse = (RetrieveEntityResponse)_OrgService.Execute(metadataRequest);
                                for (int j = 0; j < metadataResponse.EntityMetadata.Attributes.Length; j++)
                                {
                                    AttributeMetadata attributeMetadata = metadataResponse.EntityMetadata.Attributes[j];

                                    // Five attribute types are left out. Of the rest, only
                                    // attributes present among the old values are listed.
                                    if (attributeMetadata.AttributeType != AttributeTypeCode.ManagedProperty && attributeMetadata.AttributeType != AttributeTypeCode.CalendarRules
                                        && attributeMetadata.AttributeType != AttributeTypeCode.Customer && attributeMetadata.AttributeType != AttributeTypeCode.Uniqueidentifier
                                        && attributeMetadata.AttributeType != AttributeTypeCode.Virtual)
                                    {
                                        if (entity.Contains(attributeMetadata.LogicalName))
                                        {
                                            // UserLocalizedLabel can be null, which is why every
                                            // case below has a fallback to a logical name.
                                            var label = attributeMetadata.DisplayName.UserLocalizedLabel;
                                            var attVal = entity.Attributes[attributeMetadata.LogicalName];
                                            // A case matches when the value's ToString gives its
                                            // full type name, as object's default ToString does.
                                            // Any other text falls to the default case and is
                                            // listed as that text.
                                            switch (attVal.ToString())
                                            {
                                                case "Microsoft.Xrm.Sdk.EntityReference":
                                                    var val = (EntityReference)entity.Attributes[attributeMetadata.LogicalName];
                                                    // References show the name of the referenced record.
                                                    // Without a label, the pair uses the referenced
                                                    // record's logical name, not the attribute's.
                                                    if (label != null)
                                                        myList.Add(new[] { label.Label, val.Name });
                                                    else
                                                        myList.Add(new[] { val.LogicalName, val.Name });
                                                    break;
                                                case "Microsoft.Xrm.Sdk.OptionSetValue":
                                                case "Microsoft.Xrm.Sdk.Money":
                                                    // Option set and money values show their formatted
                                                    // text, which must be in FormattedValues for this
                                                    // attribute. A missing entry throws past this
                                                    // method's catch to the caller's handlers.
                                                    if (label != null)
                                                        myList.Add(new[] { label.Label, entity.FormattedValues[attributeMetadata.LogicalName] });
                                                    else
                                                        myList.Add(new[] { attributeMetadata.LogicalName, entity.FormattedValues[attributeMetadata.LogicalName] });
                                                    break;
                                                default:
                                                    if (label != null)
                                                        myList.Add(new[] { label.Label, attVal.ToString() });
                                                    else
                                                        myList.Add(new[] { attributeMetadata.LogicalName, attVal.ToString() });
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // As in GetEntityDetails, only the first history entry is examined.
                        break;
                    }
                }
                return myList;
            }
            catch (FaultException<OrganizationServiceFault> ex)
            {
                HandleOrganizationServiceFault(ex);
                return null;
            }

        }

        private void GVaudit_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (GVaudit.SelectedCells.Count > 0)
            {
                int selectedrowindex = GVaudit.SelectedCells[0].RowIndex;
                var userName = GVaudit.Rows[selectedrowindex].Cells[3].Value.ToString();
            }
        }

        #region [Methods]

        /// <summary>
        /// Shows a window with the fault reason as its message and the detail, source and stack
        /// trace as sectioned text. It only shows the window; callers set their own state and
        /// decide whether to go on.
        /// </summary>
        private static void HandleOrganizationServiceFault(FaultException<OrganizationServiceFault> ex)
        {
            StringBuilder details = new StringBuilder();
            details.Append("Details:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.Detail);
            details.Append(Environment.NewLine);
            details.Append("Source:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.Source);
            details.Append(Environment.NewLine);
            details.Append("StackTrace:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.StackTrace);
            var errorWindow = new ErrorWindow(ex.Reason.ToString(), details.ToString());
            errorWindow.Show();
        }

        /// <summary>
        /// Shows the message with a fixed prefix. When the inner exception is a service fault, its
        /// timestamp, code, message, trace and inner fault fill the details; otherwise the details
        /// are empty.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            string ErrorMsg = "The application terminated with an error." + Environment.NewLine;
            string message = ErrorMsg + ex.Message + Environment.NewLine;
            var details = new StringBuilder();
            if (ex.InnerException != null)
            {
                var fe = ex.InnerException as FaultException<OrganizationServiceFault>;

                if (fe != null)
                {
                    details.Append(@"Timestamp: " + Environment.NewLine + fe.Detail.Timestamp + Environment.NewLine);
                    details.Append(@"Code: " + Environment.NewLine + fe.Detail.ErrorCode + Environment.NewLine);
                    details.Append(@"Message: " + Environment.NewLine + fe.Detail.Message + Environment.NewLine);
                    details.Append(@"Trace: " + Environment.NewLine + fe.Detail.TraceText + Environment.NewLine);
                    details.Append(@"Inner Fault: " + Environment.NewLine + fe.Detail.InnerFault + Environment.NewLine);
                }
            }
            var errorWindow = new ErrorWindow(message, details.ToString());
            errorWindow.Show();
        }

        /// <summary>
        /// Works like the fault handler, but builds the window from the timeout's message, source
        /// and stack trace.
        /// </summary>
        private static void HandleTimeoutException(TimeoutException ex)
        {
            var details = new StringBuilder();
            details.Append("Message:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.Message);
            details.Append(Environment.NewLine);
            details.Append("Source:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.Source);
            details.Append(Environment.NewLine);
            details.Append("StackTrace:");
            details.Append(Environment.NewLine);
            details.Append("-------------------------------");
            details.Append(Environment.NewLine);
            details.Append(ex.StackTrace);
            var errorWindow = new ErrorWindow(ex.Message, details.ToString());
            errorWindow.Show();
        }

        #endregion

        /// <summary>
        /// The date boxes are read-only, so a click is the way to open the calendar that fills
        /// them.
        /// </summary>
        private void SingleDate_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = true;
        }

        /// <summary>
        /// MaxSelectionCount is 1, so the selection start is the chosen day. Its short date string
        /// is the form InsertDataInGrid compares against.
        /// </summary>
        private void SingleCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            var dt = SingleCalendar1.SelectionRange.Start;
            SingleDate.Text = dt.Date.ToShortDateString();
            SingleCalendar1.Visible = false;
        }

        private void txtDateFrom_Click(object sender, EventArgs e)
        {
            CalendarFrom.Visible = true;
        }

        /// <summary>
        /// Fills the range's from date in the same short date form, then hides the calendar.
        /// </summary>
        private void CalendarFrom_DateSelected(object sender, DateRangeEventArgs e)
        {
            var dt = CalendarFrom.SelectionRange.Start;
            txtDateFrom.Text = dt.Date.ToShortDateString();
            CalendarFrom.Visible = false;
        }

        /// <summary>
        /// Fills the range's to date in the same short date form, then hides the calendar.
        /// </summary>
        private void CalendarTo_DateSelected(object sender, DateRangeEventArgs e)
        {
            var dt = CalendarTo.SelectionRange.Start;
            txtDateTo.Text = dt.Date.ToShortDateString();
            CalendarTo.Visible = false;
        }

        private void txtDateTo_Click(object sender, EventArgs e)
        {
            CalendarTo.Visible = true;
        }

        /// <summary>
        /// This handler and the ones below hide all three calendars when the user clicks elsewhere
        /// or changes the entity combo, so an open calendar does not stay over the other controls.
        /// </summary>
        private void tabParticularDate_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void cbSelectEntity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void MainPage_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void GVaudit_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void GVaudit_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void lbNextRecords_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }

        private void tabDateRange_Click(object sender, EventArgs e)
        {
            SingleCalendar1.Visible = false;
            CalendarTo.Visible = false;
            CalendarFrom.Visible = false;
        }
    }
}
