/*
 * Calls the BLL methods that query the database themselves, with no controller, and checks their
 * results against records added through other test classes. Each test passes the BLL's message to
 * the assertion on status, so a failed query shows its error.
 */
using System.Linq;
using appBLL;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The BLLs' own SqlClient calls, through the SQL Server stand-in to MariaDB.
    /// </summary>
    public class SqlClientTests
    {
        [Fact]
        public void RiskLevelsListTheWorkersByLastName()
        {
            string tag = Form.Tag();
            // The workers are added b before a, so finding a first in the list shows that the BLLs
            // sort rather than keep insert order.
            WORKERTests.AddWorkers(tag + "b", tag + "a");
            bool status; string message;

            var names = new NamesBLL().GetRiskLevels(out status, out message);
            Assert.True(status, message);
            var care = new Client_CareBLL().GetRiskLevels(out status, out message);
            Assert.True(status, message);
            var mngt = new Client_MngtBLL().GetRiskLevels(out status, out message);
            Assert.True(status, message);

            var lastNames = names.Select(r => r.RiskLevelName).ToList();
            // The names must already be in case-insensitive ordinal order, tag+a must sit just
            // before tag+b, and all three BLLs must return the same list.
            Assert.Equal(lastNames.OrderBy(n => n, System.StringComparer.OrdinalIgnoreCase), lastNames);
            Assert.Equal(lastNames.IndexOf(tag + "a") + 1, lastNames.IndexOf(tag + "b"));
            Assert.True(names.Single(r => r.RiskLevelName == tag + "a").RiskLevelID > 0);
            Assert.Equal(lastNames, care.Select(r => r.RiskLevelName));
            Assert.Equal(lastNames, mngt.Select(r => r.RiskLevelName));
        }

        [Fact]
        public void NamesDuplicateCheck()
        {
            string tag = Form.Tag();
            long id = NamesTests.Add(tag).Name_ID;
            bool status; string message;
            // DuplicateVehicle is expected to return true when the name exists under an id other
            // than the one given (0, or an id 1000000 higher), and false when the only match is
            // the given record itself.
            Assert.True(new NamesBLL().DuplicateVehicle(0, tag, out status, out message), message);
            Assert.True(new NamesBLL().DuplicateVehicle(id + 1000000, tag, out status, out message));
            Assert.False(new NamesBLL().DuplicateVehicle(id, tag, out status, out message));
            Assert.True(status, message);
        }

        [Fact]
        public void Client_CareDuplicateCheck()
        {
            string tag = Form.Tag();
            long id = Client_CareTests.Add(Form.Id(), tag).EOC_ID;
            bool status; string message;
            Assert.True(new Client_CareBLL().DuplicateVehicle(0, tag, out status, out message), message);
            Assert.False(new Client_CareBLL().DuplicateVehicle(id, tag, out status, out message));
            Assert.True(status, message);
        }

        [Fact]
        public void Client_MngtDuplicateCheck()
        {
            string tag = Form.Tag();
            long id = Client_MngtTests.Add(Form.Id(), tag).CM_ID;
            bool status; string message;
            Assert.True(new Client_MngtBLL().DuplicateVehicle(0, tag, out status, out message), message);
            Assert.False(new Client_MngtBLL().DuplicateVehicle(id, tag, out status, out message));
            Assert.True(status, message);
        }
    }
}
