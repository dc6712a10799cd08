/*
 * Checks the spreadsheet and PDF exports of the three grids by posting their export forms to the
 * running program and parsing what comes back. Each test adds two records under a fresh tag or
 * parent id, in the order b then a. It then hands AssertExports the filter that selects just those
 * records, the expected header row and the expected second-column values in sorted order.
 * AssertExports checks a filtered XLS, an XLS filtered to nothing, and a filtered PDF, in that
 * order.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using appBLL;
using appMODEL;
using iTextSharp.text.pdf;
using NPOI.HSSF.UserModel;
using Xunit;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// The XLS and PDF downloads over HTTP, as the grid's export form posts them.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// The second column must sort ascending under SortBy2=SecondCol, which is why callers list
        /// tag+"a" before tag+"b" although they add them the other way round.
        /// </summary>
        static void AssertExports(string entity, string filterField, string filterValue, string[] headers, string[] expectedFirstColumn)
        {
            var xls = Http.Post(entity + "/" + entity + "XLS", filterField, filterValue,
                "SortBy2", "SecondCol", "SortAscendingDescending2", "ASC", "PageSize2", "10", "download_token_value", "7");
            Assert.Equal("application/vnd.ms-excel", xls.Content.Headers.ContentType.MediaType);
            var sheet = new HSSFWorkbook(new MemoryStream(xls.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            for (int i = 0; i < headers.Length; i++)
                Assert.Equal(headers[i], sheet.GetRow(0).GetCell(i).StringCellValue);
            // LastRowNum is the zero-based index of the last row, so with the header at row 0 and
            // two data rows it is 2, equal to the expected count.
            Assert.Equal(expectedFirstColumn.Length, sheet.LastRowNum);
            for (int i = 0; i < expectedFirstColumn.Length; i++)
                Assert.Equal(expectedFirstColumn[i], sheet.GetRow(i + 1).GetCell(1).StringCellValue);

            // A fresh id matches none of the records these tests add, and no sort fields are
            // posted, so the sheet must still come back with its header row and nothing under it
            // (LastRowNum 0).
            var none = Http.Post(entity + "/" + entity + "XLS", filterField, Form.Id().ToString(), "PageSize2", "10");
            var emptySheet = new HSSFWorkbook(new MemoryStream(none.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            Assert.Equal(0, emptySheet.LastRowNum);
            Assert.Equal(headers[0], emptySheet.GetRow(0).GetCell(0).StringCellValue);

            var pdf = Http.Post(entity + "/" + entity + "PDF", filterField, filterValue,
                "SortBy2", "SecondCol", "PageSize2", "10", "download_token_value", "8");
            Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
            byte[] pdfBytes = pdf.Content.ReadAsByteArrayAsync().Result;
            Assert.EndsWith("%%EOF\n", Encoding.ASCII.GetString(pdfBytes));
            var reader = new PdfReader(pdfBytes);
            Assert.True(reader.NumberOfPages >= 1);
            var xobjects = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            // Entries in the page's XObject dictionary may be indirect references, so each is
            // resolved with GetPdfObject before its Subtype is compared with Image.
            int logos = xobjects.Keys.Count(key => PdfName.Image.Equals(((PdfDictionary)PdfReader.GetPdfObject(xobjects.Get(key))).Get(PdfName.Subtype)));
            Assert.Equal(2, logos); // top left of each page, and top right of the first
            // GetPageContent returns page one's content stream, and each expected value is looked
            // for there as a parenthesised string literal, so all of them must be drawn on the
            // first page.
            string content = Encoding.ASCII.GetString(reader.GetPageContent(1));
            foreach (string text in expectedFirstColumn)
                Assert.Contains("(" + text + ")", content);
        }

        [Fact]
        public void PdfReportsAFailedSearch()
        {
            bool status; string message; long rows, pages;
            // The arguments, including the out parameters, are evaluated before this local
            // function runs, so it reads the status and message that each search has just set.
            void AssertReportsError(string html)
            {
                Assert.False(status);
                Assert.NotEmpty(message);
                Assert.Contains("Error Found: " + WebUtility.HtmlEncode(message), html);
            }
            AssertReportsError(new NamesBLL().NamesSearchPDF(new Names { Date_of_Birth_Str = "not a date" },
                1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message));
            AssertReportsError(new Client_CareBLL().Client_CareSearchPDF(new Client_Care { First_Date_of_Episode_Str = "not a date" },
                1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message));
            AssertReportsError(new Client_MngtBLL().Client_MngtSearchPDF(new Client_Mngt { First_Date_of_Contact_Str = "not a date" },
                1, 10, "SecondCol", "ASC", out rows, out pages, out status, out message));
        }

        [Fact]
        public void NamesExports()
        {
            string tag = Form.Tag();
            NamesTests.Add(tag + "b"); NamesTests.Add(tag + "a");
            AssertExports("Names", "Lastname", tag, new[] { "Name_ID", "Lastname", "Firstname" }, new[] { tag + "a", tag + "b" });
        }

        [Fact]
        public void Client_CareExports()
        {
            long person = Form.Id();
            string tag = Form.Tag();
            Client_CareTests.Add(person, tag + "b"); Client_CareTests.Add(person, tag + "a");
            AssertExports("Client_Care", "Name_ID", person.ToString(), new[] { "EOC_ID", "Case_Manager", "Nature_of_Care" }, new[] { tag + "a", tag + "b" });
        }

        [Fact]
        public void Client_MngtExports()
        {
            long episode = Form.Id();
            string tag = Form.Tag();
            Client_MngtTests.Add(episode, tag + "b"); Client_MngtTests.Add(episode, tag + "a");
            AssertExports("Client_Mngt", "EOC_ID", episode.ToString(), new[] { "CM_ID", "Discipline", "Client_Status" }, new[] { tag + "a", tag + "b" });
        }
    }
}
