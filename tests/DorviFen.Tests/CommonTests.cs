/*
 * Integration tests of the Common routes that several modules share: contacts, reminders and
 * documents attached to a parent record, user defined tabs and columns, and plain text extraction
 * from documents. Parent first creates a record through the module's own service, so that each
 * attached item has a real ParentId. Module turns the same module name into the DorviFenModule
 * value the DTO carries. Each theory row runs create, read, update, list, count, search and delete
 * against one module. The last tests check the faults returned for bad module names and a body
 * whose module differs from the URL, and the reply for a missing id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class CommonTests
    {
        private readonly TestSite m_site;

        public CommonTests(TestSite site)
        {
            m_site = site;
        }

        /// <summary>
        /// Shortcut for the site's admin Api, used by every request in this class.
        /// </summary>
        private Api Admin
        {
            get { return m_site.Admin; }
        }

        /// <summary>
        /// A new record of the module, made through its own service.
        /// </summary>
        private int Parent(string module, string tag)
        {
            // Any name not matched here, such as Contract, falls to the default branch and creates
            // a contract.
            switch (module)
            {
                case "Candidate":
                    return Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Pia", Lastname = tag });
                case "SmartCV":
                    return Admin.Post<int>("SmartCV/", new CandidateExtendedDTO { Firstname = "Pia", Lastname = tag });
                case "Client":
                    // A client is made with only its Company field set to the tag.
                    return Admin.Post<int>("Client/", new ClientDTO { Company = tag });
                case "Position":
                    return Admin.Post<int>("Position/", new PositionDTO { JobTitle = tag });
                case "Application":
                    return Admin.Post<int>("Application/", new ApplicationDTO { Remarks = tag, User = "ADMIN" });
                default:
                    return Admin.Post<int>("Contract/", new ContractDTO { ContractTitleClient = tag, CommissionUser = "ADMIN" });
            }
        }

        /// <summary>
        /// Enum.Parse needs the module text to be a DorviFenModule member name, so every InlineData
        /// value must spell one; an unknown name throws.
        /// </summary>
        private static DorviFenModule Module(string module)
        {
            return (DorviFenModule)Enum.Parse(typeof(DorviFenModule), module);
        }

        [Theory]
        [InlineData("Candidate")]
        [InlineData("Client")]
        [InlineData("Position")]
        public void Contacts(string module)
        {
            // A fresh tag for each row keeps the searches by title apart across modules.
            string tag = TestData.Unique();
            int parent = Parent(module, tag);
            var contact = new ContactDTO { Module = Module(module), ParentId = parent, Date = new DateTime(2024, 5, 6, 10, 0, 0), User = "ADMIN", Type = "Call", Title = tag };
            int id = Admin.Post<int>("Common/Contact/" + module, contact);

            contact = Admin.Get<ContactDTO>("Common/Contact/" + module + "/" + id);
            Assert.Equal(tag, contact.Title);
            Assert.Equal(parent, contact.ParentId);
            contact.Description = "Asked for references";
            Admin.Put<object>("Common/Contact/" + module + "/" + id, contact);

            // Lists the parent's contacts newest first; the single contact must carry the
            // description set by the put.
            string list = "Common/Contact/" + module + "?parentId=" + parent + "&sortField=Date DESC&pageNumber=1&pageSize=10";
            Assert.Equal("Asked for references", Admin.Get<List<ContactDTO>>(list).Single().Description);
            Assert.Equal(1, Admin.Get<int>("Common/Contact/" + module + "/count?parentId=" + parent));
            // This range contains the contact's date. The later range below does not, so its count
            // must be zero.
            string range = "parentId=" + parent + "&from=2024-05-01T00:00:00&to=2024-05-31T00:00:00";
            Assert.Equal(id, Admin.Get<List<ContactDTO>>("Common/Contact/" + module + "/Date?" + range + "&sortField=Date&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(0, Admin.Get<int>("Common/Contact/" + module + "/Date/count?parentId=" + parent + "&from=2024-06-01T00:00:00&to=2024-06-30T00:00:00"));
            string where = "Title = '" + tag + "'";
            Assert.Equal(id, Admin.Post<List<ContactDTO>>("Common/Contact/" + module + "/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, Admin.Post<int>("Common/Contact/" + module + "/where/count", where));
            // Fields Type and Title joined by ";" give "Call", the separator, then the tag.
            Assert.Equal("Call;" + tag, Admin.Post<List<MiniDTO<int>>>("Common/Contact/" + module + "/wheremini?fields=Type,Title&separator=;&sortField=Id", where).Single().Fields);

            Admin.Delete("Common/Contact/" + module + "/" + id);
            Assert.Equal(0, Admin.Get<int>("Common/Contact/" + module + "/count?parentId=" + parent));
        }

        [Theory]
        [InlineData("Candidate")]
        [InlineData("Client")]
        [InlineData("Position")]
        public void Reminders(string module)
        {
            string tag = TestData.Unique();
            int parent = Parent(module, tag);
            // The reminder's date falls inside the range queried below.
            var reminder = new ReminderDTO { Module = Module(module), ParentId = parent, Date = new DateTime(2024, 7, 1, 9, 0, 0), DueDate = new DateTime(2024, 7, 3), User = "ADMIN", Title = tag, Status = 0 };
            int id = Admin.Post<int>("Common/Reminder/" + module, reminder);

            reminder = Admin.Get<ReminderDTO>("Common/Reminder/" + module + "/" + id);
            Assert.Equal(tag, reminder.Title);
            reminder.Description = "Send the contract";
            Admin.Put<object>("Common/Reminder/" + module + "/" + id, reminder);

            Assert.Equal("Send the contract", Admin.Get<List<ReminderDTO>>("Common/Reminder/" + module + "?parentId=" + parent + "&sortField=Id&pageNumber=1&pageSize=10").Single().Description);
            Assert.Equal(1, Admin.Get<int>("Common/Reminder/" + module + "/count?parentId=" + parent));
            string range = "parentId=" + parent + "&from=2024-07-01T00:00:00&to=2024-07-31T00:00:00";
            Assert.Equal(id, Admin.Get<List<ReminderDTO>>("Common/Reminder/" + module + "/Date?" + range + "&sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            // The date count uses the same range as the list, so it must also be one.
            Assert.Equal(1, Admin.Get<int>("Common/Reminder/" + module + "/Date/count?" + range));

            Admin.Delete("Common/Reminder/" + module + "/" + id);
            Assert.Equal(0, Admin.Get<int>("Common/Reminder/" + module + "/count?parentId=" + parent));
        }

        [Theory]
        [InlineData("Candidate")]
        [InlineData("SmartCV")]
        [InlineData("Client")]
        [InlineData("Position")]
        [InlineData("Application")]
        [InlineData("Contract")]
        public void Documents(string module)
        {
            string tag = TestData.Unique();
            int parent = Parent(module, tag);
            string name = tag + ".txt";
            // The file is the UTF-8 bytes of a short text holding the tag, and both the read and
            // the plain text route must give that text back.
            var document = new DocumentDTO { Module = Module(module), ParentId = parent, FileName = name, FileTitle = tag, File = Encoding.UTF8.GetBytes("Contract signed " + tag) };
            int id = Admin.Post<int>("Common/Document/" + module, document);

            // Documents are read by id under /id/ with readOnly=true, and below by file name
            // within the parent.
            DocumentDTO read = Admin.Get<DocumentDTO>("Common/Document/" + module + "/id/" + id + "?readOnly=true");
            Assert.Equal("Contract signed " + tag, Encoding.UTF8.GetString(read.File));
            Assert.Equal(id, Admin.Get<DocumentDTO>("Common/Document/" + module + "/Name/" + name + "?parentId=" + parent + "&readOnly=true").Id);
            Assert.Equal(name, Admin.Get<List<DocumentDTO>>("Common/Document/" + module + "?parentId=" + parent + "&sortField=FileName&pageNumber=1&pageSize=10").Single().FileName);
            Assert.Equal(1, Admin.Get<int>("Common/Document/" + module + "/count?parentId=" + parent));
            string where = "FileTitle = '" + tag + "'";
            Assert.Equal(id, Admin.Post<List<DocumentDTO>>("Common/Document/" + module + "/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, Admin.Post<int>("Common/Document/" + module + "/where/count", where));
            // The plain text route returns the stored file's content as a string.
            Assert.Equal("Contract signed " + tag, Admin.Get<string>("Common/Document/" + module + "/PlainText/" + id));

            Admin.Delete("Common/Document/" + module + "/" + id);
            Assert.Equal(0, Admin.Get<int>("Common/Document/" + module + "/count?parentId=" + parent));
        }

        [Fact]
        public void PlainTextOfASentDocument()
        {
            // One file per format, each built by TestFiles.Make from the same two lines.
            foreach (string fileName in new[] { "note.txt", "note.docx", "note.pdf", "note.html", "note.rtf" })
            {
                var document = new DocumentDTO { FileName = fileName, File = TestFiles.Make(fileName, "Start on Monday", "End on Friday") };
                // The extracted lines are expected joined by CRLF, and TrimEnd drops any trailing
                // whitespace after the second line.
                Assert.Equal("Start on Monday\r\nEnd on Friday", Admin.Post<string>("Common/Document/PlainText", document).TrimEnd());
            }
        }

        [Fact]
        public void UserDefinedTabsAndColumns()
        {
            string tag = TestData.Unique();
            // A contract tab (PRVT) whose field is a column of PRVT: contracts read while it exists carry it.
            int tab = TestData.Execute("INSERT INTO SYSUDTABS (MODULE_NAME, TAB_INDEX, TAB_NAME, TAB_DESCRIPTION) VALUES ('PRVT', 90, @p0, 'Test tab')", tag);
            // The field points to the new tab through @p0 and has column index 1, which the read
            // by tab and index uses below.
            int field = TestData.Execute("INSERT INTO SYSUDFIELDS (TAB_ID, COL_INDEX, COL_NAME, COL_DISPLAYNAME, COL_TYPE) VALUES (@p0, 1, 'REFNUMBER', @p1, 'TEXT')", tab, tag);
            // The inserted rows are deleted in finally, so they are removed even when an assertion
            // fails.
            try
            {
                Assert.True(Admin.Get<List<UserDefinedTabDTO>>("Common/Tab").Any(t => t.Id == tab));
                // Asking for the tabs of the Contract module returns the PRVT tab.
                Assert.Equal("PRVT", Admin.Get<List<UserDefinedTabDTO>>("Common/Tab/Module/Contract").Single(t => t.Id == tab).ModuleName);
                Assert.Equal(90, Admin.Get<List<UserDefinedTabDTO>>("Common/Tab/Name/" + tag).Single().TabIndex);
                Assert.Equal(tag, Admin.Get<List<UserDefinedFieldDTO>>("Common/Column/Tab/" + tab).Single().ColumnDisplayName);
                Assert.Equal(field, Admin.Get<UserDefinedFieldDTO>("Common/Column/Tab/" + tab + "/1").Id);
                Assert.Equal("REFNUMBER", Admin.Get<UserDefinedFieldDTO>("Common/Column/Name/REFNUMBER").ColumnName);
            }
            finally
            {
                // The field row is deleted before the tab row it refers to.
                TestData.Execute("DELETE FROM SYSUDFIELDS WHERE ID = @p0", field);
                TestData.Execute("DELETE FROM SYSUDTABS WHERE ID = @p0", tab);
            }
        }

        [Theory]
        [InlineData("GET", "Common/Contact/Spaceship?parentId=1&sortField=Id&pageNumber=1&pageSize=10", HttpStatusCode.BadRequest, 1025)]
        [InlineData("GET", "Common/Contact/Contract?parentId=1&sortField=Id&pageNumber=1&pageSize=10", HttpStatusCode.BadRequest, 5001)]
        [InlineData("GET", "Common/Tab/Module/Application", HttpStatusCode.BadRequest, 5001)]
        [InlineData("GET", "Common/Contact/Candidate?parentId=1&sortField=Headline&pageNumber=1&pageSize=10", HttpStatusCode.BadRequest, 4001)]
        public void ModuleNamesInTheUrl(string method, string path, HttpStatusCode status, int errorCode)
        {
            // Each row is a request that must fail, with the status and error code it must fail
            // with.
            Response response = Admin.Send(method, path, null);
            Assert.Equal(status, response.Status);
            Assert.Equal(errorCode, response.Fault.ErrorCode);
        }

        [Theory]
        [InlineData("Contact/Position/999999999")]
        [InlineData("Reminder/Client/999999999")]
        [InlineData("Document/Candidate/id/999999999?readOnly=true")]
        public void MissingRecordComesBackWithAnInvalidId(string path)
        {
            // A missing id is not an error here: the response is OK and the body carries an Id of
            // -1.
            Response response = Admin.Send("GET", "Common/" + path, null);
            Assert.Equal(HttpStatusCode.OK, response.Status);
            // The raw body is searched for the element text, and the body is passed as the message
            // so that it is shown if the check fails.
            Assert.True(response.Body.Contains(">-1</Id>"), response.Body);
        }

        [Theory]
        [InlineData("POST", "Common/Contact/Client", "Contact")]
        [InlineData("PUT", "Common/Contact/Client/1", "Contact")]
        [InlineData("POST", "Common/Reminder/Client", "Reminder")]
        [InlineData("PUT", "Common/Reminder/Client/1", "Reminder")]
        [InlineData("POST", "Common/Document/Client", "Document")]
        public void ModuleOfTheBodyMustBeTheOneInTheUrl(string method, string path, string kind)
        {
            // Each body names Candidate while the URL names Client.
            object body = kind == "Contact" ? new ContactDTO { Module = DorviFenModule.Candidate, ParentId = 1 }
                : kind == "Reminder" ? (object)new ReminderDTO { Module = DorviFenModule.Candidate, ParentId = 1 }
                : new DocumentDTO { Module = DorviFenModule.Candidate, ParentId = 1, FileName = "a.txt", File = new byte[] { 65 } };
            // The request must be refused with a bad request status and the expected error code,
            // whatever the verb or kind.
            Response response = Admin.Send(method, path, body);
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(1026, response.Fault.ErrorCode);
        }
    }
}
