/*
 * Exercises Client_CareController end to end: each test passes pairs of field names and values to
 * Post, casts the action's data or view model to Client_CareViewModel, and checks it or reads the
 * record back. Add files an episode with fixed 2019 dates and Get reads one by EOC_ID, and the
 * other tests build on these two helpers.
 */
using System.Collections.Generic;
using System.Linq;
using appMODEL;
using TESTPROJ7.Controllers;
using TESTPROJ7.Models;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The Client_Care jobs through Client_CareController; a person's episodes share its Name_ID.
    /// </summary>
    public class Client_CareTests
    {
        /// <summary>
        /// Both the date fields and their _Str text forms are sent. Nature_of_Care defaults to
        /// Rehab, which the search test filters on.
        /// </summary>
        internal static Client_CareViewModel Add(long nameId, string caseManager, string natureOfCare = "Rehab")
        {
            return (Client_CareViewModel)new Client_CareController().Post(
                "Name_ID", nameId.ToString(), "Case_Manager", caseManager, "Nature_of_Care", natureOfCare,
                "First_Date_of_Episode", "2019-03-04", "First_Date_of_Episode_Str", "2019-03-04",
                "Discharge_Date", "2019-05-06", "Discharge_Date_Str", "2019-05-06").AddClient_Care().Data;
        }

        static Client_CareViewModel Get(long id)
        {
            return (Client_CareViewModel)new Client_CareController().Post("EOC_ID", id.ToString()).GetClient_CareDetail().Data;
        }

        [Fact]
        public void SearchFiltersAPersonsEpisodesAndPages()
        {
            // Trace: this person gets three Rehab episodes (Carr, Adams, Baker) and one Respite,
            // and the Carr episode under another Name_ID must be left out. "reh" is expected to
            // match Rehab regardless of case, giving 3 rows. A page size of 2 makes 2 pages, and
            // with SecondCol expected to sort by Case_Manager ascending, page 2 holds Carr alone.
            long person = Form.Id();
            Add(person, "Carr"); Add(person, "Adams"); Add(person, "Baker"); Add(person, "Zed", "Respite");
            Add(Form.Id(), "Carr");

            var result = new Client_CareController().Post("Name_ID", person.ToString(), "Nature_of_Care", "reh",
                "CurrentPageNumber", "2", "PageSize", "2", "SortBy", "SecondCol", "SortAscendingDescending", "ASC").Client_CareSearch();

            var model = (Client_CareViewModel)result.ViewData.Model;
            // Only the rows of the requested page come back under the "scripts" key.
            var rows = (List<Client_Care>)result.ViewData["scripts"];
            Assert.Equal(3, model.TotalRows);
            Assert.Equal(2, model.TotalPages);
            Assert.Equal(new[] { "Carr" }, rows.Select(r => r.Case_Manager));
        }

        [Fact]
        public void AddThenGet()
        {
            long person = Form.Id();
            var added = Add(person, "Adams");
            Assert.True(added.ReturnStatus);

            var got = Get(added.EOC_ID);
            Assert.Equal(added.EOC_ID, got.EOC_ID);
            Assert.Equal(person, got.Name_ID);
            Assert.Equal("Adams", got.Case_Manager);
            Assert.Equal("Rehab", got.Nature_of_Care);
            Assert.Equal(new System.DateTime(2019, 5, 6), got.Discharge_Date);
        }

        [Fact]
        public void AddRefusesAnInvalidRecord()
        {
            // With no Name_ID and an unparseable Discharge_Date_Str, the add must fail with EOC_ID
            // -1 and name only that field, so the valid first date raises no message.
            var result = (Client_CareViewModel)new Client_CareController().Post("Case_Manager", "Adams", "Nature_of_Care", "Rehab",
                "First_Date_of_Episode_Str", "2019-03-04", "Discharge_Date_Str", "someday").AddClient_Care().Data;
            Assert.False(result.ReturnStatus);
            Assert.Equal(-1, result.EOC_ID);
            Assert.Equal(new[] { "Discharge_Date is invalid" }, result.ReturnMessage);
        }

        [Fact]
        public void Update()
        {
            var added = Add(Form.Id(), "Adams");
            // Every field is posted again with new values, and the read-back checks that the first
            // episode date moved to 2020.
            var result = (Client_CareViewModel)new Client_CareController().Post("EOC_ID", added.EOC_ID.ToString(),
                "Case_Manager", "Baker", "Nature_of_Care", "Respite",
                "First_Date_of_Episode", "2020-01-02", "First_Date_of_Episode_Str", "2020-01-02",
                "Discharge_Date", "2020-02-03", "Discharge_Date_Str", "2020-02-03").UpdateClient_Care().Data;
            Assert.True(result.ReturnStatus);

            var got = Get(added.EOC_ID);
            Assert.Equal("Baker", got.Case_Manager);
            Assert.Equal("Respite", got.Nature_of_Care);
            Assert.Equal(new System.DateTime(2020, 1, 2), got.First_Date_of_Episode);
        }

        [Fact]
        public void Delete()
        {
            var added = Add(Form.Id(), "Adams");
            var result = (Client_CareViewModel)new Client_CareController().Post("EOC_ID", added.EOC_ID.ToString()).DelClient_Care().Data;
            Assert.True(result.ReturnStatus);
            // A deleted record is expected to read back as a model with EOC_ID 0 rather than
            // throw.
            Assert.Equal(0, Get(added.EOC_ID).EOC_ID);
        }

        [Fact]
        public void DeleteTickedRowsOnly()
        {
            long person = Form.Id();
            var a = Add(person, "A"); var b = Add(person, "B"); var c = Add(person, "C");
            // PK_IDD and CheckBoxx repeat once per row and pair up by position. Only b is ticked
            // "on", so only b may go while a and c remain.
            var result = (Client_CareViewModel)new Client_CareController().Post(
                "PK_IDD", a.EOC_ID.ToString(), "CheckBoxx", "off",
                "PK_IDD", b.EOC_ID.ToString(), "CheckBoxx", "on",
                "PK_IDD", c.EOC_ID.ToString(), "CheckBoxx", "off").DelClient_CareALL().Data;
            Assert.True(result.ReturnStatus);
            Assert.Equal(a.EOC_ID, Get(a.EOC_ID).EOC_ID);
            Assert.Equal(0, Get(b.EOC_ID).EOC_ID);
            Assert.Equal(c.EOC_ID, Get(c.EOC_ID).EOC_ID);
        }
    }
}
