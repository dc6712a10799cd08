/*
 * Fetches each screen over HTTP and checks the markup for the form fields and links it must carry.
 * SearchFromGrid fills a grid's search form as a browser would, taking the defaults from the
 * Display page's first form. It overrides the chosen fields and posts the form to the entity's
 * Search action, so these tests see what a real submit sends. The search tests add records under a
 * fresh tag or parent id and count only those matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The screens over HTTP against the started program.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// Each case gives a path and a space-separated list of names; every name must appear as
        /// the value of a name, id or href attribute, which is how the tab screens are checked for
        /// their links.
        /// </summary>
        [Theory]
        [InlineData("Names/DisplayNames", "GlobalSearchString Lastname Firstname Date_of_Birth_Str Update_Date_Str CurrentPageNumber PageSize SortBy SortAscendingDescending SortBy2 SortAscendingDescending2 PageSize2 download_token_value")]
        [InlineData("Names/NamesDetail", "Name_ID Lastname Firstname Date_of_Birth_Str Date_of_Birth Update_Date_Str Update_Date Risk_Level_ID")]
        [InlineData("Names/NamesShow?Name_ID=1", "Name_ID Lastname Firstname Date_of_Birth_Str Update_Date_Str")]
        [InlineData("Names/NamesSearch?CurrentPageNumber=1&PageSize=5", "PK_IDD CheckBoxx")]
        [InlineData("Client_Care/DisplayClient_Care", "Name_ID Case_Manager Nature_of_Care First_Date_of_Episode_Str Discharge_Date_Str CurrentPageNumber PageSize SortBy SortAscendingDescending SortBy2 SortAscendingDescending2 PageSize2 download_token_value")]
        [InlineData("Client_Care/Client_CareDetail", "EOC_ID Name_ID Case_Manager Nature_of_Care First_Date_of_Episode_Str First_Date_of_Episode Discharge_Date_Str Discharge_Date Risk_Level_ID")]
        [InlineData("Client_Care/Client_CareShow?EOC_ID=1", "EOC_ID Name_ID Case_Manager Nature_of_Care First_Date_of_Episode_Str Discharge_Date_Str")]
        [InlineData("Client_Care/Client_CareSearch?Name_ID=1&CurrentPageNumber=1&PageSize=5", "TotalRows TotalPages")]
        [InlineData("Client_Mngt/DisplayClient_Mngt", "EOC_ID Discipline Client_Status First_Date_of_Contact_Str Discharge_Date_Str CurrentPageNumber PageSize SortBy SortAscendingDescending SortBy2 SortAscendingDescending2 PageSize2 download_token_value")]
        [InlineData("Client_Mngt/Client_MngtDetail", "CM_ID EOC_ID Discipline Client_Status First_Date_of_Contact_Str First_Date_of_Contact Discharge_Date_Str Discharge_Date Risk_Level_ID")]
        [InlineData("Client_Mngt/Client_MngtShow?CM_ID=1", "CM_ID EOC_ID Discipline Client_Status First_Date_of_Contact_Str Discharge_Date_Str")]
        [InlineData("Client_Mngt/Client_MngtSearch?EOC_ID=1&CurrentPageNumber=1&PageSize=5", "TotalRows TotalPages")]
        [InlineData("WORKER/DisplayWORKER", "GlobalSearchString CurrentPageNumber PageSize SortBy SortAscendingDescending")]
        [InlineData("WORKER/WORKERSearch?CurrentPageNumber=1&PageSize=5", "TotalRows TotalPages")]
        [InlineData("Names/NamesTab", "/ /Names/NamesDetail")]
        [InlineData("Client_Care/Client_CareTab", "/Client_Care/DisplayClient_Care /Client_Care/Client_CareDetail")]
        [InlineData("Client_Mngt/Client_MngtTab", "/Client_Mngt/DisplayClient_Mngt /Client_Mngt/Client_MngtDetail")]
        public void ScreenOpensWithItsFields(string path, string fields)
        {
            string html = Http.Get(path);
            foreach (string field in fields.Split(' '))
                Assert.Matches("(name|id|href)=\"" + Regex.Escape(field) + "\"", html);
        }

        [Fact]
        public void DetailScreensListTheWorkers()
        {
            string tag = Form.Tag();
            WORKERTests.AddWorkers(tag);
            // The worker added under the tag must appear, by that text, as an option with a
            // numeric value on each of the three detail screens.
            foreach (string path in new[] { "Names/NamesDetail", "Client_Care/Client_CareDetail", "Client_Mngt/Client_MngtDetail" })
                Assert.Matches("<option value=\"\\d+\">" + tag + "</option>", Http.Get(path));
        }

        /// <summary>
        /// Posts every field of the grid's search form, as the browser does, with the given values.
        /// </summary>
        static string SearchFromGrid(string entity, params string[] values)
        {
            string grid = Http.Get(entity + "/Display" + entity);
            // Only the first form on the page is scanned, up to its closing tag.
            string form = grid.Substring(0, grid.IndexOf("</form>"));
            var fields = new Dictionary<string, string>();
            // An input with no value attribute leaves group 2 unmatched, and its Value is then an
            // empty string, so the field is posted blank; the pattern expects name to be the first
            // attribute.
            foreach (Match input in Regex.Matches(form, "<input name=\"(\\w+)\"(?: value=\"([^\"]*)\")?"))
                fields[input.Groups[1].Value] = input.Groups[2].Value;
            // A select posts its first option, as a browser does when nothing is chosen: that
            // option's value attribute if it has one, otherwise its text.
            foreach (Match select in Regex.Matches(form, "<select name=\"(\\w+)\">\\s*<option(?: value=\"(\\w+)\")?>(\\w+)"))
                fields[select.Groups[1].Value] = select.Groups[2].Success ? select.Groups[2].Value : select.Groups[3].Value;
            for (int i = 0; i < values.Length; i += 2)
            {
                // An override for a field the form does not have fails here, instead of being
                // posted quietly.
                Assert.Contains(values[i], fields.Keys);
                fields[values[i]] = values[i + 1];
            }
            var response = Http.Post(entity + "/" + entity + "Search", fields.SelectMany(f => new[] { f.Key, f.Value }).ToArray());
            return response.Content.ReadAsStringAsync().Result;
        }

        [Theory]
        [InlineData("Names", "Date_of_Birth_Str", "not a date")]
        [InlineData("Client_Care", "First_Date_of_Episode_Str", "not a date")]
        [InlineData("Client_Mngt", "First_Date_of_Contact_Str", "not a date")]
        [InlineData("WORKER", "PageSize", "0")]
        public void GridSearchShowsTheSearchsError(string entity, string field, string value)
        {
            // Each case makes the search fail, with an unparseable date or a page size of 0, and
            // the posted result must show a non-empty message paragraph.
            Assert.Matches("<p id=\"message\">[^<]+</p>", SearchFromGrid(entity, field, value));
        }

        [Fact]
        public void NamesGridSearch()
        {
            string tag = Form.Tag();
            NamesTests.Add(tag, "Grace"); NamesTests.Add("other");
            string html = SearchFromGrid("Names", "Lastname", tag);
            // The other record's last name does not contain the tag, so only one row is counted.
            Assert.Contains("<span id=\"TotalRows\">1</span>", html);
            Assert.Contains("<td>" + tag + "</td>", html);
            Assert.Contains("<td>Grace</td>", html);
        }

        [Fact]
        public void Client_CareGridSearch()
        {
            long person = Form.Id();
            Client_CareTests.Add(person, "Adams"); Client_CareTests.Add(person, "Baker", "Respite");
            // Of the two records under the fresh person id, only Baker's, added with Respite, is
            // expected to match the lowercase "resp", so the care filter must ignore case and
            // match part of the text.
            string html = SearchFromGrid("Client_Care", "Name_ID", person.ToString(), "Nature_of_Care", "resp");
            Assert.Contains("<span id=\"TotalRows\">1</span>", html);
            Assert.Contains("<td>Baker</td>", html);
        }

        [Fact]
        public void Client_MngtGridSearch()
        {
            long episode = Form.Id();
            Client_MngtTests.Add(episode, "Physio"); Client_MngtTests.Add(episode, "Speech");
            // In the same way, "phys" must pick Physio and not Speech among the episode's two
            // records.
            string html = SearchFromGrid("Client_Mngt", "EOC_ID", episode.ToString(), "Discipline", "phys");
            Assert.Contains("<span id=\"TotalRows\">1</span>", html);
            Assert.Contains("<td>Physio</td>", html);
        }
    }
}
