/*
 * Runs Client_MngtController's actions against stored data: Add records an entry with fixed 2019
 * dates and Get fetches one by CM_ID, each casting the action's Data to Client_MngtViewModel. The
 * tests pass pairs of field names and values to Post, then check search paging and filtering, a
 * full round trip, refusal of an invalid date, update, single delete and the ticked-row delete.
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
    /// The Client_Mngt jobs through Client_MngtController; an episode's records share its EOC_ID.
    /// </summary>
    public class Client_MngtTests
    {
        /// <summary>
        /// Client_Status defaults to Open, the value the search test expects to match; both the raw
        /// and the _Str date fields are posted.
        /// </summary>
        internal static Client_MngtViewModel Add(long episodeId, string discipline, string clientStatus = "Open")
        {
            return (Client_MngtViewModel)new Client_MngtController().Post(
                "EOC_ID", episodeId.ToString(), "Discipline", discipline, "Client_Status", clientStatus,
                "First_Date_of_Contact", "2019-03-04", "First_Date_of_Contact_Str", "2019-03-04",
                "Discharge_Date", "2019-05-06", "Discharge_Date_Str", "2019-05-06").AddClient_Mngt().Data;
        }

        static Client_MngtViewModel Get(long id)
        {
            return (Client_MngtViewModel)new Client_MngtController().Post("CM_ID", id.ToString()).GetClient_MngtDetail().Data;
        }

        [Fact]
        public void SearchFiltersAnEpisodesRecordsAndPages()
        {
            // Trace: this EOC_ID gets three Open records (Carr, Adams, Baker) and one Closed, plus
            // a Carr under another EOC_ID that must be excluded. "OPE" is expected to match Open
            // despite its case, giving 3 rows and, at 2 per page, 2 pages. Sorted ascending, with
            // SecondCol expected to be Discipline, page 2 holds only Carr.
            long episode = Form.Id();
            Add(episode, "Carr"); Add(episode, "Adams"); Add(episode, "Baker"); Add(episode, "Zed", "Closed");
            Add(Form.Id(), "Carr");

            var result = new Client_MngtController().Post("EOC_ID", episode.ToString(), "Client_Status", "OPE",
                "CurrentPageNumber", "2", "PageSize", "2", "SortBy", "SecondCol", "SortAscendingDescending", "ASC").Client_MngtSearch();

            var model = (Client_MngtViewModel)result.ViewData.Model;
            // The page's rows come from the "scripts" view data entry, separate from the model's
            // totals.
            var rows = (List<Client_Mngt>)result.ViewData["scripts"];
            Assert.Equal(3, model.TotalRows);
            Assert.Equal(2, model.TotalPages);
            Assert.Equal(new[] { "Carr" }, rows.Select(r => r.Discipline));
        }

        [Fact]
        public void AddThenGet()
        {
            long episode = Form.Id();
            var added = Add(episode, "Adams");
            Assert.True(added.ReturnStatus);

            var got = Get(added.CM_ID);
            Assert.Equal(added.CM_ID, got.CM_ID);
            Assert.Equal(episode, got.EOC_ID);
            Assert.Equal("Adams", got.Discipline);
            Assert.Equal("Open", got.Client_Status);
            Assert.Equal(new System.DateTime(2019, 5, 6), got.Discharge_Date);
        }

        [Fact]
        public void AddRefusesAnInvalidRecord()
        {
            // Without an EOC_ID and with Discharge_Date_Str "someday", the add must fail with
            // CM_ID -1 and exactly one message, so the valid First_Date_of_Contact_Str passes.
            var result = (Client_MngtViewModel)new Client_MngtController().Post("Discipline", "Adams", "Client_Status", "Open",
                "First_Date_of_Contact_Str", "2019-03-04", "Discharge_Date_Str", "someday").AddClient_Mngt().Data;
            Assert.False(result.ReturnStatus);
            Assert.Equal(-1, result.CM_ID);
            Assert.Equal(new[] { "Discharge_Date is invalid" }, result.ReturnMessage);
        }

        [Fact]
        public void Update()
        {
            var added = Add(Form.Id(), "Adams");
            // All fields are resent, and the read-back checks the new discipline, the new status
            // and the 2020 first contact date.
            var result = (Client_MngtViewModel)new Client_MngtController().Post("CM_ID", added.CM_ID.ToString(),
                "Discipline", "Baker", "Client_Status", "Closed",
                "First_Date_of_Contact", "2020-01-02", "First_Date_of_Contact_Str", "2020-01-02",
                "Discharge_Date", "2020-02-03", "Discharge_Date_Str", "2020-02-03").UpdateClient_Mngt().Data;
            Assert.True(result.ReturnStatus);

            var got = Get(added.CM_ID);
            Assert.Equal("Baker", got.Discipline);
            Assert.Equal("Closed", got.Client_Status);
            Assert.Equal(new System.DateTime(2020, 1, 2), got.First_Date_of_Contact);
        }

        [Fact]
        public void Delete()
        {
            var added = Add(Form.Id(), "Adams");
            var result = (Client_MngtViewModel)new Client_MngtController().Post("CM_ID", added.CM_ID.ToString()).DelClient_Mngt().Data;
            Assert.True(result.ReturnStatus);
            // Missing records are expected to come back with CM_ID 0 rather than as an exception.
            Assert.Equal(0, Get(added.CM_ID).CM_ID);
        }

        [Fact]
        public void DeleteTickedRowsOnly()
        {
            long episode = Form.Id();
            var a = Add(episode, "A"); var b = Add(episode, "B"); var c = Add(episode, "C");
            // The keys repeat per row and pair by order. Only the second row is "on", so just b's
            // CM_ID is deleted.
            var result = (Client_MngtViewModel)new Client_MngtController().Post(
                "PK_IDD", a.CM_ID.ToString(), "CheckBoxx", "off",
                "PK_IDD", b.CM_ID.ToString(), "CheckBoxx", "on",
                "PK_IDD", c.CM_ID.ToString(), "CheckBoxx", "off").DelClient_MngtALL().Data;
            Assert.True(result.ReturnStatus);
            Assert.Equal(a.CM_ID, Get(a.CM_ID).CM_ID);
            Assert.Equal(0, Get(b.CM_ID).CM_ID);
            Assert.Equal(c.CM_ID, Get(c.CM_ID).CM_ID);
        }
    }
}
