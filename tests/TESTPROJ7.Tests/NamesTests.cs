/*
 * Drives NamesController directly, filling its value provider with Form.Post as a browser post
 * would, and reads results from the returned JsonResult data or view. Add and Get are helpers that
 * other test classes reuse to create and reload records. Each test uses a fresh tag so its rows
 * can be told apart from those of other tests in the same database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using appMODEL;
using TESTPROJ7.Controllers;
using TESTPROJ7.Models;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The Names jobs through NamesController, against the MariaDB that the test command starts.
    /// </summary>
    public class NamesTests
    {
        /// <summary>
        /// Posts each date both as the date field and as its _Str text. AddNames answers with a
        /// JsonResult whose Data is the saved view model, carrying the new Name_ID and the outcome.
        /// </summary>
        internal static NamesViewModel Add(string lastname, string firstname = "Ann")
        {
            var result = (JsonResult)new NamesController().Post(
                "Lastname", lastname, "Firstname", firstname,
                "Date_of_Birth", "1970-03-04", "Date_of_Birth_Str", "1970-03-04",
                "Update_Date", "2020-01-02", "Update_Date_Str", "2020-01-02").AddNames();
            return (NamesViewModel)result.Data;
        }

        /// <summary>
        /// A record that does not exist comes back with Name_ID 0, which the delete tests rely on.
        /// </summary>
        static NamesViewModel Get(long id)
        {
            return (NamesViewModel)new NamesController().Post("Name_ID", id.ToString()).GetNamesDetail().Data;
        }

        [Fact]
        public void SearchFiltersSortsAndPages()
        {
            string tag = Form.Tag();
            Add(tag + "c"); Add(tag + "a"); Add(tag + "b");
            // The Lastname filter is expected to match anywhere in the name, so x+tag is found
            // too: four rows, and with a page size of 2 that makes two pages.
            Add("x" + tag);

            var result = new NamesController().Post("Lastname", tag, "CurrentPageNumber", "2", "PageSize", "2",
                "SortBy", "SecondCol", "SortAscendingDescending", "ASC").NamesSearch();

            var model = (NamesViewModel)result.ViewData.Model;
            var rows = (List<Names>)result.ViewData["scripts"];
            Assert.Equal("NamesResults", result.ViewName);
            Assert.Equal(4, model.TotalRows);
            Assert.Equal(2, model.TotalPages);
            // Sorted ascending, the rows are tag+a, tag+b, tag+c, x+tag, so page 2 holds tag+c and
            // x+tag.
            Assert.Equal(new[] { tag + "c", "x" + tag }, rows.Select(r => r.Lastname));
        }

        [Fact]
        public void AddThenGet()
        {
            string tag = Form.Tag();
            var added = Add(tag);
            Assert.True(added.ReturnStatus);
            Assert.Equal(new[] { "Names has been added." }, added.ReturnMessage);

            var got = Get(added.Name_ID);
            Assert.Equal(tag, got.Lastname);
            Assert.Equal("Ann", got.Firstname);
            Assert.Equal(new System.DateTime(1970, 3, 4), got.Date_of_Birth);
            // Date_of_Birth_Str must be the date as UtilitiesBLL.FormatDate renders it, not the
            // text that was posted.
            Assert.Equal(appBLL.UtilitiesBLL.FormatDate(got.Date_of_Birth), got.Date_of_Birth_Str);
        }

        [Fact]
        public void AddRefusesAnInvalidRecord()
        {
            // Lastname is left out while every other field is valid, so the single expected
            // message is for Lastname.
            var result = (NamesViewModel)new NamesController().Post("Firstname", "Ann",
                "Date_of_Birth_Str", "1970-03-04", "Update_Date_Str", "2020-01-02").AddNames().Data;
            Assert.False(result.ReturnStatus);
            Assert.Equal(-1, result.Name_ID);
            Assert.Equal(new[] { "Lastname is required" }, result.ReturnMessage);
        }

        [Fact]
        public void Update()
        {
            var added = Add(Form.Tag());
            var result = (NamesViewModel)new NamesController().Post("Name_ID", added.Name_ID.ToString(),
                "Lastname", "Changed", "Firstname", "Bea",
                "Date_of_Birth", "1980-05-06", "Date_of_Birth_Str", "1980-05-06",
                "Update_Date", "2021-01-02", "Update_Date_Str", "2021-01-02").UpdateNames().Data;
            Assert.True(result.ReturnStatus);

            var got = Get(added.Name_ID);
            Assert.Equal("Changed", got.Lastname);
            Assert.Equal("Bea", got.Firstname);
            Assert.Equal(new System.DateTime(1980, 5, 6), got.Date_of_Birth);
        }

        [Fact]
        public void Delete()
        {
            var added = Add(Form.Tag());
            var result = (NamesViewModel)new NamesController().Post("Name_ID", added.Name_ID.ToString()).DelNames().Data;
            Assert.True(result.ReturnStatus);
            Assert.Equal(0, Get(added.Name_ID).Name_ID);
        }

        [Fact]
        public void DeleteTickedRowsOnly()
        {
            string tag = Form.Tag();
            var a = Add(tag + "a"); var b = Add(tag + "b"); var c = Add(tag + "c");
            // Repeated names are appended to the same form key in order, so the controller must
            // pair the i-th PK_IDD with the i-th CheckBoxx; only rows marked on are deleted, which
            // leaves b.
            var result = (NamesViewModel)new NamesController().Post(
                "PK_IDD", a.Name_ID.ToString(), "CheckBoxx", "on",
                "PK_IDD", b.Name_ID.ToString(), "CheckBoxx", "off",
                "PK_IDD", c.Name_ID.ToString(), "CheckBoxx", "on").DelNamesALL().Data;
            Assert.True(result.ReturnStatus);
            Assert.Equal(0, Get(a.Name_ID).Name_ID);
            Assert.Equal(b.Name_ID, Get(b.Name_ID).Name_ID);
            Assert.Equal(0, Get(c.Name_ID).Name_ID);
        }
    }
}
