/*
 * Writes a two-row .xls file to a temp path with NPOI and passes it to a BLL's UploadXLS. It then
 * searches by the fresh tag, and by the parent id where there is one, to read back what was
 * stored. Cells hold text only, dates included, and their order is the column order the upload
 * expects.
 */
using System;
using System.IO;
using System.Linq;
using appBLL;
using appMODEL;
using NPOI.HSSF.UserModel;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// Each BLL's UploadXLS, which adds one record for each row of every sheet.
    /// </summary>
    public class UploadTests
    {
        /// <summary>
        /// Builds one sheet named Upload with no header row, placing first and second as rows 0 and
        /// 1, and returns the temp file's path.
        /// </summary>
        static string Sheet(string[] first, string[] second)
        {
            var workbook = new HSSFWorkbook();
            var sheet = workbook.CreateSheet("Upload");
            string[][] rows = { first, second };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            string path = Path.GetTempFileName();
            using (var file = File.Create(path))
                workbook.Write(file);
            return path;
        }

        [Fact]
        public void NamesUpload()
        {
            string tag = Form.Tag();
            // The second row has an unparseable birth date and a blank update date, yet the upload
            // must still return OK and store the row.
            string path = Sheet(new[] { tag + "a", "Ann", "1970-03-04", "2020-01-02" }, new[] { tag + "b", "Bo", "not a date", "" });
            bool status; string message; long rows, pages;
            Assert.Equal("OK", new NamesBLL().UploadXLS(path, "application/vnd.ms-excel", out status, out message));
            Assert.True(status, message);

            var found = new NamesBLL().NamesSearch(new Names { Lastname = tag }, 1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message);
            Assert.Equal(new[] { tag + "a", tag + "b" }, found.Select(n => n.Lastname));
            Assert.Equal(new DateTime(1970, 3, 4), found[0].Date_of_Birth);
            // The unparseable birth date is expected to be stored as 1 January 1858.
            Assert.Equal(new DateTime(1858, 1, 1), found[1].Date_of_Birth);
        }

        [Fact]
        public void Client_CareUpload()
        {
            long person = Form.Id();
            string tag = Form.Tag();
            string path = Sheet(new[] { tag + "a", "Rehab", "2019-03-04", "2019-05-06" }, new[] { tag + "b", "Respite", "2019-07-08", "" });
            bool status; string message; long rows, pages;
            // The person id is passed as the parent of every uploaded row, and the search below
            // filters on it and on the case manager tag; the return value is not checked, only
            // status.
            new Client_CareBLL().UploadXLS(path, "application/vnd.ms-excel", person, out status, out message);
            Assert.True(status, message);

            var found = new Client_CareBLL().Client_CareSearch(new Client_Care { Name_ID = person, Case_Manager = tag }, 1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message);
            Assert.Equal(new[] { "Rehab", "Respite" }, found.Select(c => c.Nature_of_Care));
            // Sorted by case manager, tag+a comes first, so row one's discharge date is read from
            // found[0].
            Assert.Equal(new DateTime(2019, 5, 6), found[0].Discharge_Date);
        }

        [Fact]
        public void Client_MngtUpload()
        {
            long episode = Form.Id();
            string tag = Form.Tag();
            string path = Sheet(new[] { tag + "a", "Open", "2019-03-04", "2019-05-06" }, new[] { tag + "b", "Closed", "2019-07-08", "2019-09-10" });
            bool status; string message; long rows, pages;
            new Client_MngtBLL().UploadXLS(path, "application/vnd.ms-excel", episode, out status, out message);
            Assert.True(status, message);

            var found = new Client_MngtBLL().Client_MngtSearch(new Client_Mngt { EOC_ID = episode, Discipline = tag }, 1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message);
            Assert.Equal(new[] { "Open", "Closed" }, found.Select(c => c.Client_Status));
            Assert.Equal(new DateTime(2019, 9, 10), found[1].Discharge_Date);
        }
    }
}
