/*
 * xUnit tests that drive MainPage over a Crm seeded per test, covering the audit grid of deleted
 * records, the single-day and date-range searches, paging, recovery, the details view, sign-out
 * and service faults. Each test seeds deletions a chosen number of days back, opens the page,
 * works its controls through Ui and compares the grid's Details column, message texts and open
 * forms with expected values. Dispose closes all open forms so windows left by one test don't
 * appear in the next test's Ui.Open checks. The helpers find the audit grid, read its Details
 * column, select calendar days and switch tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Xunit;
using Label = System.Windows.Forms.Label;

namespace CRMRecoverer.Tests
{
    public class MainPageTests : IDisposable
    {
        public void Dispose()
        {
            Ui.CloseAll();
        }

        private static DataGridView Grid(Form page)
        {
            return Ui.Find<DataGridView>(page, "GVaudit");
        }

        /// <summary>The Details column of each row.</summary>
        private static List<string> Details(Form page)
        {
            // Reads cell 5 of each row in display order, so comparisons with expected lists check
            // order as well as content.
            return Grid(page).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[5].Value).ToList();
        }

        private static void Pick(Form page, string calendar, int daysAgo)
        {
            DateTime day = DateTime.Today.AddDays(-daysAgo);
            MonthCalendar picker = Ui.Find<MonthCalendar>(page, calendar);
            // SetDate raises DateChanged but not DateSelected, so OnDateSelected is raised as
            // well, with a one-day range on the same date.
            picker.SetDate(day);
            Ui.Raise(picker, "OnDateSelected", new DateRangeEventArgs(day, day));
        }

        private static void ShowTab(Form page, int tab)
        {
            Ui.Find<TabControl>(page, "tabControl1").SelectedIndex = tab;
        }

        [Fact]
        public void LoadListsTheNewestTenDeletionsAndEachDeletedEntity()
        {
            MainPage page = Crm.TwelveDeletions().Open();

            DataGridViewRow first = Grid(page).Rows[0];
            // All twelve deletions happen at noon today, so the newest row's CreatedOn is today at
            // 12:00, formatted with the current culture.
            Assert.Equal(DateTime.Today.AddHours(12).ToString(), first.Cells["CreatedOn"].Value);
            Assert.Equal("Contact", first.Cells["EntityName"].Value);
            Assert.Equal("Test User", first.Cells["UserName"].Value);
            Guid auditId;
            Assert.True(Guid.TryParse((string)first.Cells["AuditID"].Value, out auditId));
            // Ten rows: the contact, then Account 11 down to Account 3, since Range(3, 9) yields 3
            // to 11 and Reverse puts the newest first; Account 2 and Account 1 are left for the
            // next set, which is why lbNextRecords is visible.
            Assert.Equal(new[] { "Full Name : Nancy Davolio" }.Concat(Enumerable.Range(3, 9).Reverse().Select(i => "Name : Account " + i)), Details(page));
            Assert.True(Ui.Find<LinkLabel>(page, "lbNextRecords").Visible);
            foreach (string combo in new[] { "cbSelectEntity", "cbEntityDouble" })
            {
                // Eleven account deletions give a single Account entry, listed after Contact as in
                // the grid's newest-first order.
                Assert.Equal(new[] { "-- select --", "Contact", "Account" }, Ui.Find<ComboBox>(page, combo).Items.Cast<string>());
            }
        }

        [Fact]
        public void AnEmptyAuditLogIsReported()
        {
            // Built without Crm.Open, which waits for the entity list to fill, and that list stays
            // empty here.
            MainPage page = new MainPage(new Crm(), new ProgressBar());

            // Show is run inside Ui.Messages so the message box raised while loading is answered
            // and recorded.
            Assert.Equal(new[] { "There are no Audit Records for deletion found" }, Ui.Messages(page.Show));
            Assert.Equal(0, Grid(page).Rows.Count);
            // The entity list finds no deletion either, and shows that as an error of its own, on
            // the window's thread.
            Assert.True(Ui.WaitFor(() => Ui.Open<ErrorWindow>().Any()));
            // InvokeRequired being false means the error window belongs to this test's thread,
            // which runs the message loop.
            Assert.False(Ui.Open<ErrorWindow>().Single().InvokeRequired);
            Ui.Open<ErrorWindow>().Single().Dispose();
        }

        [Fact]
        public void ParticularDateSearchFiltersByEntityAndByThePickedDay()
        {
            Crm crm = new Crm();
            crm.Deleted("task", "subject", "Call back", daysAgo: 5);
            crm.Deleted("account", "name", "Contoso", daysAgo: 2);
            crm.Deleted("contact", "fullname", "Nancy Davolio", daysAgo: 2);
            MainPage page = crm.Open();
            // Three deletions fit in one set of ten, so no next-set link is shown.
            Assert.False(Ui.Find<LinkLabel>(page, "lbNextRecords").Visible);

            // Choosing Account returns only the Contoso deletion, even though a contact was
            // deleted on the same day.
            Ui.Find<ComboBox>(page, "cbSelectEntity").SelectedItem = "Account";
            Ui.Click(page, "btnSingleSearch");
            Assert.Equal(new[] { "Name : Contoso" }, Details(page));

            // Going back to the placeholder drops the entity filter, so only the day counts: five
            // days ago holds just the task.
            Ui.Find<ComboBox>(page, "cbSelectEntity").SelectedItem = "-- select --";
            Pick(page, "SingleCalendar1", 5);
            Ui.Click(page, "btnSingleSearch");
            Assert.Equal(new[] { "Subject : Call back" }, Details(page));

            // Nothing was deleted one day ago, so the search reports that and empties the grid.
            Pick(page, "SingleCalendar1", 1);
            Assert.Equal(new[] { "There are no matching records with given search criteria" },
                Ui.Messages(() => Ui.Click(page, "btnSingleSearch")));
            Assert.Empty(Details(page));
        }

        [Fact]
        public void DateRangeSearchTakesBothDatesEitherDateOrNone()
        {
            Crm crm = new Crm();
            crm.Deleted("task", "subject", "Call back", daysAgo: 5);
            crm.Deleted("contact", "fullname", "Nancy Davolio", daysAgo: 3);
            crm.Deleted("account", "name", "Contoso", daysAgo: 1);
            MainPage page = crm.Open();
            ShowTab(page, 1);

            // From five to three days ago includes both ends, giving the contact (3 days) then the
            // task (5 days), newest first, and leaves out Contoso at 1 day.
            Pick(page, "CalendarFrom", 5);
            Pick(page, "CalendarTo", 3);
            Ui.Click(page, "btnDouble");
            Assert.Equal(new[] { "Full Name : Nancy Davolio", "Subject : Call back" }, Details(page));

            // From is now later than To, which is rejected with a message and an emptied grid.
            Pick(page, "CalendarFrom", 1);
            Assert.Contains("Enter valid date", Ui.Messages(() => Ui.Click(page, "btnDouble")));
            Assert.Empty(Details(page));

            // Judging by the results below, leaving and re-entering the tab clears both picks, so
            // this search has only From set and returns Contoso alone.
            ShowTab(page, 0);
            ShowTab(page, 1);
            Pick(page, "CalendarFrom", 1);
            Ui.Click(page, "btnDouble");
            Assert.Equal(new[] { "Name : Contoso" }, Details(page));

            ShowTab(page, 0);
            ShowTab(page, 1);
            // With only To set to five days ago, just the task, deleted on that day, comes back.
            Pick(page, "CalendarTo", 5);
            Ui.Click(page, "btnDouble");
            Assert.Equal(new[] { "Subject : Call back" }, Details(page));

            ShowTab(page, 0);
            ShowTab(page, 1);
            // With no dates picked and Contact chosen, the entity filter alone applies.
            Ui.Find<ComboBox>(page, "cbEntityDouble").SelectedItem = "Contact";
            Ui.Click(page, "btnDouble");
            Assert.Equal(new[] { "Full Name : Nancy Davolio" }, Details(page));
        }

        [Fact]
        public void NextSetPagesToTheEndAndFirstSetStartsAgain()
        {
            Crm crm = Crm.TwelveDeletions();
            MainPage page = crm.Open();

            // The second set holds the two remaining accounts, says no more records follow, and
            // hides the link.
            Assert.Equal(new[] { "No more records are there" }, Ui.Messages(() => Ui.ClickLink(page, "lbNextRecords")));
            Assert.Equal(new[] { "Name : Account 2", "Name : Account 1" }, Details(page));
            Assert.False(Ui.Find<LinkLabel>(page, "lbNextRecords").Visible);

            // lbAllSingleSearch starts again from the first ten, contact first, with the link
            // visible again.
            Ui.ClickLink(page, "lbAllSingleSearch");
            Assert.Equal(10, Details(page).Count);
            Assert.Equal("Full Name : Nancy Davolio", Details(page)[0]);
            Assert.True(Ui.Find<LinkLabel>(page, "lbNextRecords").Visible);

            // The next set keeps the searched day.
            crm.Deleted("task", "subject", "Call back", daysAgo: 1);
            Pick(page, "SingleCalendar1", 0);
            Ui.Click(page, "btnSingleSearch");
            // The task deleted yesterday would appear if the next set ignored today's date; it
            // does not, so the result is still Account 2 and Account 1.
            Assert.Equal(new[] { "No more records are there" }, Ui.Messages(() => Ui.ClickLink(page, "lbNextRecords")));
            Assert.Equal(new[] { "Name : Account 2", "Name : Account 1" }, Details(page));
        }

        [Fact]
        public void RecoverRecreatesTheCheckedRowsAndReportsEach()
        {
            Crm crm = new Crm();
            Entity contoso = crm.Deleted("account", "name", "Contoso", daysAgo: 3);
            crm.Deleted("task", "subject", "No state", daysAgo: 2, state: null);
            Entity fabrikam = crm.Deleted("account", "name", "Fabrikam", daysAgo: 1, state: 1);
            // Contoso is deleted a second time today, so it has two grid rows: the newest deletion
            // and the one from three days ago.
            crm.Deleted(contoso, daysAgo: 0);
            MainPage page = crm.Open();
            // With no row checked, Recover only asks for a selection.
            Assert.Equal(new[] { "Please Select a row" }, Ui.Messages(() => Ui.Click(page, "btnRecover")));

            foreach (DataGridViewRow row in Grid(page).Rows)
            {
                // Cell 0 is the check box column; all four rows are checked.
                row.Cells[0].Value = true;
            }
            Ui.Click(page, "btnRecover");

            ErrorWindow results = Ui.Open<ErrorWindow>().Single();
            Assert.Equal("CRM Recoverer: Results", results.Text);
            // Of four rows, Contoso (today) and Fabrikam restore, the task without state fails,
            // and the older Contoso row finds the record already back.
            Assert.Equal(string.Join(Environment.NewLine, "Result: ", "Total number of records to recover: 4", "Successfull Recover: 2",
                "Already Recovered: 1", "Failed: 1"), Ui.Find<Label>(results, "lblMessage").Text);
            Label history = Ui.Find<Label>(results, "label1");
            Assert.True(history.Visible);
            Assert.StartsWith("1) Name : Contoso : Record is successfully restored" + Environment.NewLine
                + "2) Name : Fabrikam : Record is successfully restored" + Environment.NewLine
                + "3) Subject : No state( Failed )", history.Text);
            // Only the start and end of the history are compared, so the text after the failed
            // entry is not pinned down.
            Assert.EndsWith("4) account : Record is already recovered" + Environment.NewLine, history.Text);

            Dictionary<Guid, Entity> accounts = crm.Service.RetrieveMultiple(new QueryExpression("account") { ColumnSet = new ColumnSet(true) })
                .Entities.ToDictionary(account => account.Id);
            Assert.Equal("Contoso", accounts[contoso.Id]["name"]);
            // Fabrikam was deleted with statecode 1 and statuscode 2 and comes back with 0 and 1.
            Assert.Equal(0, accounts[fabrikam.Id].GetAttributeValue<OptionSetValue>("statecode").Value);
            Assert.Equal(1, accounts[fabrikam.Id].GetAttributeValue<OptionSetValue>("statuscode").Value);
            // After recovery only the failed row stays in the grid.
            Assert.Equal(new[] { "Subject : No state" }, Details(page));
        }

        [Fact]
        public void DoubleClickShowsTheDeletedRecordsFormerValues()
        {
            Crm crm = new Crm();
            Entity account = new Entity("account") { Id = Guid.NewGuid() };
            account["name"] = "Contoso";
            // Each attribute checks one rendering: a plain string, a lookup shown by its Name, an
            // option set shown by its formatted value, and a number shown as text.
            account["primarycontactid"] = new EntityReference("contact", Guid.NewGuid()) { Name = "Nancy Davolio" };
            account["statecode"] = new OptionSetValue(0);
            account.FormattedValues["statecode"] = "Active";
            account["numberofemployees"] = 42;
            crm.Deleted(account, daysAgo: 0);
            MainPage page = crm.Open();
            DataGridView grid = Grid(page);
            grid.CurrentCell = grid.Rows[0].Cells[1];

            // The handler is raised for column 1 of row 0, with CurrentCell already on that cell.
            Ui.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));

            DataGridView values = Ui.Find<DataGridView>(Ui.Open<EntityDetails>().Single(), "GVdetails");
            // Attribute names appear with the first letter capitalized, in the order they were
            // set.
            Assert.Equal(new[] { "Name | Contoso", "Primarycontactid | Nancy Davolio", "Statecode | Active", "Numberofemployees | 42" },
                values.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + " | " + row.Cells[1].Value));
        }

        [Fact]
        public void SignOutClosesTheMainWindowAndOpensLogin()
        {
            MainPage page = Crm.TwelveDeletions().Open();

            Ui.ClickLink(page, "llSignOut");

            Assert.Empty(Ui.Open<MainPage>());
            Assert.Single(Ui.Open<Login>());
        }

        [Fact]
        public void AServiceFaultIsShownAndTheWindowStaysUsable()
        {
            Crm crm = Crm.TwelveDeletions();
            MainPage page = crm.Open();
            // Three audit queries will fault; the search shows one ErrorWindow with the fault's
            // message and then reports no matching records.
            crm.FaultsLeft = 3;

            Assert.Equal(new[] { "There are no matching records with given search criteria" },
                Ui.Messages(() => Ui.Click(page, "btnSingleSearch")));

            ErrorWindow error = Ui.Open<ErrorWindow>().Single();
            Assert.Equal("Service unavailable", Ui.Find<Label>(error, "lblMessage").Text);
            crm.FaultsLeft = 0;
            // With faults off, the same search again returns the full first set of ten.
            Ui.Click(page, "btnSingleSearch");
            Assert.Equal(10, Details(page).Count);

            // A page whose entries can't be read ends the paging too.
            error.Dispose();
            // Detail requests now fail throughout the search; the earlier window was disposed, so
            // Single counts only the new one.
            crm.DetailFaultsLeft = 100;
            Assert.Equal(new[] { "There are no matching records with given search criteria" },
                Ui.Messages(() => Ui.Click(page, "btnSingleSearch")));
            Assert.Single(Ui.Open<ErrorWindow>());
        }
    }
}
