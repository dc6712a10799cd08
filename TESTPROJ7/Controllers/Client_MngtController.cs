/*
 * Serves the client management screens: a grid page whose partial search results are fetched with
 * paging and sort state, a detail page, JSON endpoints that read, add, update and delete records,
 * and Excel and PDF exports. Each action builds a fresh Client_MngtViewModel, fills it from the
 * request with TryUpdateModel, hands it to Client_MngtBLL, and sends the results back on the same
 * view model. Paging state makes a round trip: the search returns total pages and rows that the
 * client posts back with the next request. The PDF action renders BLL-produced HTML through
 * iTextSharp, and the nested PageEvents class draws the logo, the page count and the print date on
 * each page.
 */
using appMODEL;
using appBLL;
using TESTPROJ7.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System.IO;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace TESTPROJ7.Controllers
{
    public class Client_MngtController : Controller
    {
        /// <summary>
        /// Initial grid load, with no search run yet: zero paging values and a descending sort are
        /// the defaults the grid view renders from.
        /// </summary>
        public ActionResult DisplayClient_Mngt()
        {
            //onload load set defaultsetting
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();
            //this 3 need to hide in html in order not to changed by user
            ViewModel.TotalPages = 0;
            ViewModel.TotalRows = 0;
            ViewModel.CurrentPageNumber = 0;
            ViewModel.SortAscendingDescending = "DESC";
            ViewData.Model = ViewModel;

            return View("Client_MngtGrid");
        }

        /// <summary>
        /// Binds the filters, page number, page size and sort from the request, then asks the BLL
        /// for that one page of rows.
        /// </summary>
        public PartialViewResult Client_MngtSearch()
        {
            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();
            bool ReturnStatus;
            string ReturnMessage;
            long TotalRows;
            long TotalPages;
            TryUpdateModel(ViewModel);
            List<Client_Mngt> DisplayList = logic.Client_MngtSearch(ViewModel, ViewModel.CurrentPageNumber, ViewModel.PageSize, ViewModel.SortBy, ViewModel.SortAscendingDescending, out TotalRows, out TotalPages, out ReturnStatus, out ReturnMessage);

            // The partial view reads the rows from ViewData["scripts"], not from the model.
            ViewData["scripts"] = DisplayList; //list this send to view
            ViewModel.TotalPages = TotalPages;
            ViewModel.TotalRows = TotalRows;
            ViewModel.ReturnStatus = ReturnStatus;
            ViewModel.ReturnMessage = new List<string> { ReturnMessage };
            ViewData.Model = ViewModel; //send the total page & total rows to use in next call

            return PartialView("Client_MngtResults");
        }


        /// <summary>
        /// Renders the detail form with an empty model, so no record is loaded here; only the risk
        /// level list is supplied to the view.
        /// </summary>
        public ActionResult Client_MngtDetail()
        {
            Boolean ReturnStatus;
            string ReturnMessage;
            var logic = new Client_MngtBLL();
            var ViewModel = new Client_MngtViewModel();
            ViewData.Model = ViewModel;
            List<Client_MngtRiskLevelList> InRiskList = logic.GetRiskLevels(out ReturnStatus, out ReturnMessage);
            ViewData["InRiskList"] = InRiskList;
            return View(); //"Client_MngtDetail"
        }

        /// <summary>
        /// Only CM_ID from the bound model drives the lookup; the record found is then copied onto
        /// the model by reflection and returned as JSON with the message list and status.
        /// </summary>
        public JsonResult GetClient_MngtDetail()
        {
            Boolean ReturnStatus;
            string ReturnMessage;
            List<string> MessageList;

            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            TryUpdateModel(ViewModel);
            Client_Mngt InRecord = logic.GetClient_MngtDetail(ViewModel.CM_ID, out ReturnStatus, out ReturnMessage, out MessageList);

            // Only Client_Mngt's own properties are passed as the list to copy, so the paging and
            // status properties of the view model are not in that list.
            ViewModel.UpdateViewModel(InRecord, typeof(Client_Mngt).GetProperties());
            ViewModel.ReturnMessage = MessageList;
            ViewModel.ReturnStatus = ReturnStatus;

            return Json(ViewModel);
        }

        /// <summary>
        /// Sends the whole bound model to the BLL for insert; the page and row numbers the BLL
        /// reports are returned alongside the saved record.
        /// </summary>
        public JsonResult AddClient_Mngt()
        {
            Boolean ReturnStatus;
            string ReturnMessage;
            List<string> MessageList;
            long CurrentPageNumber;
            long CurrentRowNumber;

            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            TryUpdateModel(ViewModel);
            Client_Mngt InRecord = logic.AddClient_Mngt(ViewModel, out CurrentPageNumber, out CurrentRowNumber, out MessageList, out ReturnStatus, out ReturnMessage);

            ViewModel.UpdateViewModel(InRecord, typeof(Client_Mngt).GetProperties());
            ViewModel.ReturnMessage = MessageList;
            ViewModel.ReturnStatus = ReturnStatus;
            ViewModel.CurrentPageNumber = CurrentPageNumber;
            ViewModel.CurrentRowNumber = CurrentRowNumber;

            return Json(ViewModel);
        }

        /// <summary>
        /// Same round trip as the add action, except the BLL gives back only the message list, with
        /// no separate return message.
        /// </summary>
        public JsonResult UpdateClient_Mngt()
        {
            Boolean ReturnStatus;
            List<string> MessageList;
            long CurrentPageNumber;
            long CurrentRowNumber;

            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            TryUpdateModel(ViewModel);
            Client_Mngt InRecord = logic.UpdateClient_Mngt(ViewModel, out CurrentPageNumber, out CurrentRowNumber, out ReturnStatus, out MessageList);

            ViewModel.UpdateViewModel(InRecord, typeof(Client_Mngt).GetProperties());
            ViewModel.ReturnMessage = MessageList;
            ViewModel.ReturnStatus = ReturnStatus;
            ViewModel.CurrentPageNumber = CurrentPageNumber;
            ViewModel.CurrentRowNumber = CurrentRowNumber;

            return Json(ViewModel);
        }

        /// <summary>
        /// Deletes the posted record; the response carries whatever record the BLL returns plus the
        /// page and row numbers it reports.
        /// </summary>
        public JsonResult DelClient_Mngt()
        {
            Boolean ReturnStatus;
            List<string> MessageList;
            long CurrentPageNumber;
            long CurrentRowNumber;


            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            TryUpdateModel(ViewModel);
            Client_Mngt InRecord = logic.DelClient_Mngt(ViewModel, out CurrentPageNumber, out CurrentRowNumber, out ReturnStatus, out MessageList);

            ViewModel.UpdateViewModel(InRecord, typeof(Client_Mngt).GetProperties());
            ViewModel.ReturnMessage = MessageList;
            ViewModel.ReturnStatus = ReturnStatus;
            ViewModel.CurrentPageNumber = CurrentPageNumber;
            ViewModel.CurrentRowNumber = CurrentRowNumber;

            return Json(ViewModel);
        }
        /// <summary>
        /// Same shape as the single delete, but it calls DelClient_MngtALL; which records that
        /// removes is decided in the BLL from the bound model.
        /// </summary>
        public JsonResult DelClient_MngtALL()
        {
            Boolean ReturnStatus;
            List<string> MessageList;
            long CurrentPageNumber;
            long CurrentRowNumber;


            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            TryUpdateModel(ViewModel);
            Client_Mngt InRecord = logic.DelClient_MngtALL(ViewModel, out CurrentPageNumber, out CurrentRowNumber, out ReturnStatus, out MessageList);

            ViewModel.UpdateViewModel(InRecord, typeof(Client_Mngt).GetProperties());
            ViewModel.ReturnMessage = MessageList;
            ViewModel.ReturnStatus = ReturnStatus;
            ViewModel.CurrentPageNumber = CurrentPageNumber;
            ViewModel.CurrentRowNumber = CurrentRowNumber;

            return Json(ViewModel);
        }


        //tabbed report...
        public ActionResult Client_MngtTab()
        {
            //onload load set defaultsetting
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();
            // The tab and show pages only get an empty model; no data is loaded for them here.
            ViewData.Model = ViewModel;

            return View();
        }

        //tabbed report...
        public ActionResult Client_MngtShow()
        {
            //onload load set defaultsetting
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();
            ViewData.Model = ViewModel;

            return View();
        }

        public ActionResult Client_MngtXLS()
        {
            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();


            bool ReturnStatus;
            string ReturnMessage;
            //load the whole search list
            //so it wont lost when open excel file
            TryUpdateModel(ViewModel);
            // Exports start at page 1 and take their sort and page size from the separate ...2
            // fields, which can differ from the grid's current values.
            ViewModel.CurrentPageNumber = 1; // some export pagesize/page number need to refresh
            ViewModel.SortBy = ViewModel.SortBy2;
            ViewModel.SortAscendingDescending = ViewModel.SortAscendingDescending2;
            ViewModel.PageSize = ViewModel.PageSize2;

            //Set File Download Token Cookie...
            HttpCookie cookie = new HttpCookie("fileDownloadTokenXLS");
            // The token the client posts is sent back as a cookie on the file response, so it
            // reaches the browser together with the download.
            cookie.Value = ViewModel.download_token_value;
            Response.AppendCookie(cookie);

            // The BLL builds the whole spreadsheet in memory; ToArray copies it into the byte
            // array sent as Client_Mngt.xls.
            System.IO.MemoryStream OutputStream = logic.Client_MngtSearchXLS(ViewModel, ViewModel.SortBy, ViewModel.SortAscendingDescending, out ReturnStatus, out ReturnMessage);
            return File(OutputStream.ToArray(), "application/vnd.ms-excel", "Client_Mngt.xls"); //return file...
        }

        public ActionResult Client_MngtPDF()
        {
            var logic = new Client_MngtBLL();
            Client_MngtViewModel ViewModel = new Client_MngtViewModel();

            bool ReturnStatus;
            string ReturnMessage;
            //load the whole search list
            //so it wont lost when open excel file
            long TotalRows;
            long TotalPages;
            TryUpdateModel(ViewModel);
            // Same export reset as the Excel action: page 1, plus the ...2 sort and page size
            // values.
            ViewModel.CurrentPageNumber = 1; // some export pagesize/page number need to refresh
            ViewModel.SortBy = ViewModel.SortBy2;
            ViewModel.SortAscendingDescending = ViewModel.SortAscendingDescending2;
            ViewModel.PageSize = ViewModel.PageSize2;

            // The logo's physical path goes on the model for the BLL, and the same image file is
            // drawn onto the PDF below.
            string imagepath = System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg");
            ViewModel.Logoimg = imagepath;
            //Set File Download Token Cookie...
            HttpCookie cookie = new HttpCookie("fileDownloadToken");
            cookie.Value = ViewModel.download_token_value;
            Response.AppendCookie(cookie);


            // The BLL returns the report as an HTML string, which is wrapped in HTML tags and
            // parsed into the PDF.
            string pdfReport = logic.Client_MngtSearchPDF(ViewModel, ViewModel.CurrentPageNumber, ViewModel.PageSize, ViewModel.SortBy, ViewModel.SortAscendingDescending, out TotalRows, out TotalPages, out ReturnStatus, out ReturnMessage);

            String MyHtml = "";
            MyHtml += "<HTML>";
            String MyHtmlCloseTag = "";
            MyHtmlCloseTag += "</HTML>";

            // Headers are set before any PDF bytes are written, since PdfWriter streams straight
            // into Response.OutputStream.
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment;filename=Client_Mngt.pdf");
            Response.Cache.SetCacheability(HttpCacheability.NoCache);

            //Render to pdf...
            StringWriter SW = new StringWriter();

            SW.Write(MyHtml);
            SW.Write(pdfReport);
            SW.Write(MyHtmlCloseTag);
            StringReader SR = new StringReader(SW.ToString());

            // A4 page with left, right, top and bottom margins of 10, 10, 20 and 50 points; the
            // larger bottom margin leaves room for the footer drawn 30 points above the bottom
            // edge.
            iTextSharp.text.Document ThePDFDocument = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 10f, 10f, 20f, 50f);

            iTextSharp.text.html.simpleparser.HTMLWorker ParseHTML = new iTextSharp.text.html.simpleparser.HTMLWorker(ThePDFDocument);

            iTextSharp.text.pdf.PdfWriter PDFWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(ThePDFDocument, Response.OutputStream);
            // The page event handler is attached before Open so that OnOpenDocument runs and
            // creates the footer template and font that OnEndPage uses.
            PDFWriter.PageEvent = new PageEvents();

            ThePDFDocument.AddTitle("Cover Sheet");
            ThePDFDocument.AddSubject("Management Report");

            ThePDFDocument.Open();

            // Placed at x=470, y=795 on the first page only; OnStartPage adds another copy near
            // the left edge of each page.
            iTextSharp.text.Image logo_image = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg"));
            logo_image.SetAbsolutePosition(470, 795);
            ThePDFDocument.Add(logo_image);


            //display Parse result....
            ParseHTML.Parse(SR);
            // Close triggers OnCloseDocument, which writes the final page count into the shared
            // template; the response is then flushed and ended, and EmptyResult is returned
            // because the body is already written.
            ThePDFDocument.Close();
            Response.Flush();
            Response.End();
            return new EmptyResult();
        }



        /// <summary>
        /// Draws each page's header and footer. The total template is created once, placed in every
        /// footer, and filled only at close, so every "Page n of" line shows the final count.
        /// </summary>
        public class PageEvents : PdfPageEventHelper
        {
            protected PdfTemplate total;
            protected BaseFont helv;

            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                total = writer.DirectContent.CreateTemplate(100, 100);
                // The bounding box reaches below and left of the origin, so the digits written at
                // 0,0 fit inside the template.
                total.BoundingBox = new Rectangle(-20, -20, 100, 100);
                helv = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
            }

            // write on start of each page
            public override void OnStartPage(PdfWriter writer, Document document)
            {
                base.OnStartPage(writer, document);
                // Two blank paragraphs push the page's first content down, below the logo at the
                // top.
                document.Add(new Paragraph("                                          "));
                document.Add(new Paragraph("           "));
                iTextSharp.text.Image logo_image = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg"));
                logo_image.SetAbsolutePosition(4, 795);
                document.Add(logo_image);
            }

            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                total.BeginText();
                total.SetFontAndSize(helv, 8);
                total.SetTextMatrix(0, 0);
                // Subtracts one from the writer's page number at close; a value of 4 there prints
                // 3 in every footer.
                int pagenum = writer.PageNumber - 1;
                total.ShowText(Convert.ToString(pagenum));
                total.EndText();
            }

            // write on end of each page
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                // Five Ms give the full month name.
                string DatePrinted = DateTime.Now.ToString("dd MMMMM, yyyy");

                iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;
                int iPageNumber = writer.PageNumber;

                string text = "Page " + iPageNumber + " of ";
                // The text width at 8 pt places the count template right after it with a 2 point
                // gap: the text starts 40 points from the left and the count at 40 + len + 2.
                float len = helv.GetWidthPoint(text, 8);
                iTextSharp.text.Rectangle pageSize = document.PageSize;

                // Equal red, green and blue components give a gray fill.
                cb.SetRGBColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(helv, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(total, pageSize.GetLeft(40) + len + 2, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(helv, 8);
                // Right-aligned 40 points from the right edge, on the same baseline as the page
                // count.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + DatePrinted, pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }

        }

    }
}
