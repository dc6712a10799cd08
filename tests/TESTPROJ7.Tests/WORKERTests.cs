/*
 * Tests the WORKER controller's search end to end: each test saves worker rows, runs WORKERSearch
 * with search, paging and sort values given as name/value pairs, then checks the view name, page
 * counts and the rows stored in ViewData under "scripts".
 */
using System.Collections.Generic;
using System.Linq;
using appBLL;
using appMODEL;
using TESTPROJ7.Controllers;
using TESTPROJ7.Models;
using Xunit;

namespace TESTPROJ7.Tests
{
    public class WORKERTests
    {
        /// <summary>
        /// Saves all rows in one SaveChanges; only last names vary.
        /// </summary>
        internal static void AddWorkers(params string[] lastNames)
        {
            using (var db = new WORKEREFDatabase())
            {
                foreach (string lastName in lastNames)
                    db.WORKER.Add(new WORKEREF { LastName = lastName, FirstName = "W" });
                db.SaveChanges();
            }
        }

        [Fact]
        public void SearchMatchesLastNameAndSorts()
        {
            string tag = Form.Tag();
            // The tag is also the search term; the upper-cased row must match too, while "other"
            // must not.
            AddWorkers(tag + "b", tag.ToUpper() + "a", "other");

            var result = new WORKERController().Post("GlobalSearchString", tag, "CurrentPageNumber", "1", "PageSize", "10",
                "SortBy", "SecondCol", "SortAscendingDescending", "ASC").WORKERSearch();

            var model = (WORKERViewModel)result.ViewData.Model;
            var rows = (List<WORKER>)result.ViewData["scripts"];
            Assert.Equal("WORKERResults", result.ViewName);
            Assert.Equal(2, model.TotalRows);
            Assert.Equal(1, model.TotalPages);
            Assert.Equal(new[] { tag.ToUpper() + "a", tag + "b" }, rows.Select(r => r.LastName));
        }

        [Fact]
        public void SearchTakesTheRequestedPage()
        {
            string tag = Form.Tag();
            AddWorkers(tag + "c", tag + "a", tag + "b");

            // Descending, the three rows sort c, b, a; two per page leaves only a on page two, and
            // two pages in all.
            var result = new WORKERController().Post("GlobalSearchString", tag, "CurrentPageNumber", "2", "PageSize", "2",
                "SortBy", "SecondCol", "SortAscendingDescending", "DESC").WORKERSearch();

            var rows = (List<WORKER>)result.ViewData["scripts"];
            Assert.Equal(2, ((WORKERViewModel)result.ViewData.Model).TotalPages);
            Assert.Equal(new[] { tag + "a" }, rows.Select(r => r.LastName));
        }
    }
}
