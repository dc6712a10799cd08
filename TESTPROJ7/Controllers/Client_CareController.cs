/*
 * Serves a paged, sortable grid of care records along with single-record lookup, add, update,
 * delete and file exports. Each action builds a fresh Client_CareViewModel, fills it from the
 * request with TryUpdateModel, and passes it to a new Client_CareBLL. The business layer's record,
 * status and messages are copied back into the model and returned as JSON, a view or a partial
 * view. The XLS and PDF exports use the second set of sort and page-size fields and echo the
 * posted download token in a cookie. The PDF path turns HTML from the business layer into a
 * document through iTextSharp, and the nested PageEvents class draws the header image and a "Page
 * n of m" footer.
 */
namespace TESTPROJ7.Controllers
{
  using System.IO;
  using iTextSharp.text;
  using iTextSharp.text.pdf;
  using iTextSharp.text.html.simpleparser;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Web;
  using System.Web.Mvc;
  using appBLL;
  using appMODEL;
  using TESTPROJ7.Models;

    public class Client_CareController : Controller
    {
      // This class Provides Client_Care services (displaying, Searching, Adding, Editing etcs) to the system:

      public ActionResult DisplayClient_Care()
      {

        // No search runs in this action: the counts start at zero and the sort defaults to
        // descending, so the grid view opens with those settings.
        var viewModel = new Client_CareViewModel();
        viewModel.TotalPages = 0;
        viewModel.TotalRows = 0;
        viewModel.CurrentPageNumber = 0;
        viewModel.SortAscendingDescending = "DESC";
        ViewData.Model = viewModel;
        return View("Client_CareGrid");

      }

      public PartialViewResult Client_CareSearch()
      {

        long total_pages, total_rows;
        bool status;
        string message;
        
        var datacontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        // TryUpdateModel binds posted values onto the model; properties that fail to bind keep
        // their defaults (0 or null) instead of throwing.
        TryUpdateModel(viewModel);

        // The business layer gets the page number, page size and sort posted by the grid and
        // returns the total row and page counts, status and message through out parameters.
        var vuelist = datacontrol.Client_CareSearch(viewModel, viewModel.CurrentPageNumber, viewModel.PageSize,
              viewModel.SortBy, viewModel.SortAscendingDescending, out total_rows, out total_pages, out status, out message);

        // The rows travel in ViewData["scripts"], not in the model, so the Client_CareResults
        // partial has to read them from that key.
        ViewData["scripts"] = vuelist;
        viewModel.TotalPages = total_pages;
        viewModel.TotalRows = total_rows;
        viewModel.ReturnStatus = status;
        // Search gives back a single message, which is wrapped in a list so ReturnMessage has the
        // same shape as in the other actions.
        viewModel.ReturnMessage = new List<string> { message };
        ViewData.Model = viewModel;
        return PartialView("Client_CareResults");
      }


      public ActionResult Client_CareDetail()
      {

        bool status; string message;
        var datacontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();  // New blank View Model

        ViewData.Model = viewModel;

        // The risk levels fill ViewData["InRiskList"] for the otherwise blank detail view.
        var vuelist = datacontrol.GetRiskLevels(out status, out message);                      // get getlist with risklevels        
        ViewData["InRiskList"] = vuelist;               // load list into emty view  

        return View();
      }

      public JsonResult GetClient_CareDetail()
      {

        bool status;
        string message;
        List<string> messagelist;
        var datacontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        // The record is looked up by the EOC_ID posted with the request.
        var record = datacontrol.GetClient_CareDetail(viewModel.EOC_ID, out status, out message, out messagelist);

        // The copy is driven by Client_Care's property list, so properties declared only on the
        // view model, such as paging and status, are not part of it and are set separately below.
        viewModel.UpdateViewModel(record, typeof(Client_Care).GetProperties());

        viewModel.ReturnMessage = messagelist;
        viewModel.ReturnStatus = status;

        return Json(viewModel);

      }

      public JsonResult AddClient_Care()
      {
        long current_page_number, current_row_number; string message; List<string> messagelist; bool status;

        var codecontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        // Besides the saved record, the business layer returns a page and row number, which are
        // passed to the client as CurrentPageNumber and CurrentRowNumber.
        var record = codecontrol.AddClient_Care(viewModel, out current_page_number, out current_row_number, out messagelist, out status, out message);

        viewModel.UpdateViewModel(record, typeof(Client_Care).GetProperties());

        viewModel.ReturnMessage = messagelist;
        viewModel.ReturnStatus = status;
        viewModel.CurrentPageNumber = current_page_number;
        viewModel.CurrentRowNumber = current_row_number;

        return Json(viewModel);

      }

      public JsonResult UpdateClient_Care()
      {

        long current_page_number, current_row_number; List<string> messagelist; bool status;

        var codecontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        var record = codecontrol.UpdateClient_Care(viewModel, out current_page_number, out current_row_number, out status, out messagelist);

        viewModel.UpdateViewModel(record, typeof(Client_Care).GetProperties());

        viewModel.ReturnMessage = messagelist;
        viewModel.ReturnStatus = status;
        viewModel.CurrentPageNumber = current_page_number;
        viewModel.CurrentRowNumber = current_row_number;
       
        return Json(viewModel);

      }

      public JsonResult DelClient_Care()
      {
        long current_page_number, current_row_number; List<string> messagelist; bool status;

        var codecontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        var record = codecontrol.DelClient_Care(viewModel, out current_page_number, out current_row_number, out status, out messagelist);

        viewModel.UpdateViewModel(record, typeof(Client_Care).GetProperties());

        viewModel.ReturnMessage = messagelist;
        viewModel.ReturnStatus = status;
        viewModel.CurrentPageNumber = current_page_number;
        viewModel.CurrentRowNumber = current_row_number;

        return Json(viewModel);

      }

      public JsonResult DelClient_CareALL()
      {
        long current_page_number, current_row_number; List<string> messagelist; bool status;

        var codecontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        // The whole bound model goes to the business layer, which decides what this delete covers.
        var record = codecontrol.DelClient_CareALL(viewModel, out current_page_number, out current_row_number, out status, out messagelist);

        viewModel.UpdateViewModel(record, typeof(Client_Care).GetProperties());

        viewModel.ReturnMessage = messagelist;
        viewModel.ReturnStatus = status;
        viewModel.CurrentPageNumber = current_page_number;
        viewModel.CurrentRowNumber = current_row_number;

        return Json(viewModel);

      }


      public ActionResult Client_CareTab()
      {
        Client_CareViewModel viewModel = new Client_CareViewModel();
        ViewData.Model = viewModel;
        return View();
      }

      public ActionResult Client_CareShow()
      {
        Client_CareViewModel viewModel = new Client_CareViewModel();
        ViewData.Model = viewModel;
        return View();
      }

      public ActionResult Client_CareXLS()
      {
        bool status;
        string message;

        var datacontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        // Exports always start from page 1 and take their sort and page size from the second set
        // of fields, which the client posts separately from the grid's own settings.
        viewModel.CurrentPageNumber = 1;
        viewModel.SortBy = viewModel.SortBy2;
        viewModel.SortAscendingDescending = viewModel.SortAscendingDescending2;
        viewModel.PageSize = viewModel.PageSize2;

        // The posted download_token_value is sent back in a cookie named fileDownloadTokenXLS
        // along with the file response.
        Response.AppendCookie(new HttpCookie("fileDownloadTokenXLS", viewModel.download_token_value));
       
        // Only the sort settings reach the spreadsheet builder; the page number and page size set
        // above are not passed to it.
        var stream = datacontrol.Client_CareSearchXLS(viewModel,viewModel.SortBy,viewModel.SortAscendingDescending, out status, out message);
        return File(stream.ToArray(), "application/vnd.ms-excel", "Client_Care" + ".xls");

      }

      public ActionResult Client_CarePDF()
      {
        long total_pages, total_rows;
        bool status;
        string message;

        var datacontrol = new Client_CareBLL();

        var viewModel = new Client_CareViewModel();

        TryUpdateModel(viewModel);

        viewModel.CurrentPageNumber = 1;
        viewModel.SortBy = viewModel.SortBy2;
        viewModel.SortAscendingDescending = viewModel.SortAscendingDescending2;
        viewModel.PageSize = viewModel.PageSize2;

        // Logoimg receives the physical server path mapped from the app-relative image path.
        string image = System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg");
        viewModel.Logoimg = image;

        Response.AppendCookie(new HttpCookie("fileDownloadToken", viewModel.download_token_value));

        // The PDF search returns markup that is written into the StringWriter below and then
        // parsed as HTML.
        var pdfReport = datacontrol.Client_CareSearchPDF(viewModel, viewModel.CurrentPageNumber, viewModel.PageSize,
              viewModel.SortBy, viewModel.SortAscendingDescending, out total_rows, out total_pages, out status, out message);

        String htmlText = "";

        htmlText += "<HTML>";

        String htmlEnd = "";

        htmlEnd += "</HTML>";

        // Headers are set before PdfWriter starts writing, because the document is streamed
        // straight into Response.OutputStream.
        Response.ContentType = "application/pdf";
        Response.AddHeader("content-disposition", "attachment;filename=" +  "Client_Care" + ".pdf");
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        StringWriter sw = new StringWriter();
        sw.Write(htmlText);
        sw.Write(pdfReport);
        sw.Write(htmlEnd);

        StringReader sr = new StringReader(sw.ToString());
        // Margins are left 10, right 10, top 20 and bottom 50 points; the larger bottom margin
        // keeps body text clear of the footer drawn 30 points above the bottom edge.
        Document pdfDoc = new Document(PageSize.A4, 10f, 10f, 20f, 50f);
        HTMLWorker htmlparser = new HTMLWorker(pdfDoc);
        PdfWriter writer = PdfWriter.GetInstance(pdfDoc, Response.OutputStream);

        // The page events are attached before Open, because OnOpenDocument creates the template
        // and font that every footer uses.
        writer.PageEvent = new PageEvents();



        pdfDoc.AddTitle("Cover Sheet");
        pdfDoc.AddSubject("Management Report");

        pdfDoc.Open();
        // On an A4 page (595 by 842 points) this places the image 470 points from the left and 795
        // points up, near the top right of the first page only.
        iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg"));
        jpg.SetAbsolutePosition(470f, 795f);
        pdfDoc.Add(jpg);

        htmlparser.Parse(sr);
        // Close fires OnCloseDocument, which writes the final page count into the shared footer
        // template.
        pdfDoc.Close();
        Response.Flush();
        // Response.End stops the request after the flush, so the EmptyResult below only satisfies
        // the return type.
        Response.End();

        return new EmptyResult();

      }


      /// <summary>
      /// A single template, total, is placed in every page footer but filled only once at close, so
      /// every page shows the final page count.
      /// </summary>
      public class PageEvents : PdfPageEventHelper
      {





        protected PdfTemplate total;
        protected BaseFont helv;

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {

          total = writer.DirectContent.CreateTemplate(100, 100);

          // The bounding box reaches 20 units below and left of the origin where the count text is
          // drawn.
          total.BoundingBox = new Rectangle(-20, -20, 100, 100);

          // Standard Helvetica with the CP1252 encoding, not embedded; it is used for all footer
          // text.
          helv = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
        }

        public override void OnStartPage(PdfWriter writer, Document document)
        {
          base.OnStartPage(writer, document);

          // Two blank paragraphs are added at the top of every page before its body content.
          document.Add(new Paragraph("                                          "));
          document.Add(new Paragraph("           "));
          iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg"));

          // Every page gets this copy at x = 4; the first page also carries the second copy the
          // action adds at x = 470.
          jpg.SetAbsolutePosition(4f, 795f);   // 4 from left

          document.Add(jpg);

        }
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {

          total.BeginText();
          total.SetFontAndSize(helv, 8);
          total.SetTextMatrix(0, 0);

          // When the document closes, PageNumber is one past the last page, so a 3-page document
          // shows 3 when PageNumber is 4.
          var pageCount = writer.PageNumber - 1;
          total.ShowText(Convert.ToString(pageCount));
          total.EndText();
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {

          base.OnEndPage(writer, document);

          String date = DateTime.Now.ToString("dd MMMMM, yyyy");

          PdfContentByte cb = writer.DirectContent;
          int pageN = writer.PageNumber;

          String text = "Page " + pageN + " of ";

          // The width of "Page n of " at size 8 is measured so the count template can be placed 2
          // points after it on the same baseline.
          float len = helv.GetWidthPoint(text, 8);
          Rectangle pageSize = document.PageSize;
          // Components are 0 to 255, so 100 for each gives a gray.
          cb.SetRGBColorFill(100, 100, 100); // Color of text
          cb.BeginText();
          cb.SetFontAndSize(helv, 8);
          // The page text starts 40 points from the left and 30 points from the bottom; the date
          // shares that baseline, right-aligned 40 points from the right edge.
          cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));

          cb.ShowText(text);
          cb.EndText();

          cb.AddTemplate(total, pageSize.GetLeft(40) + len + 2, pageSize.GetBottom(30));

          cb.BeginText();
          cb.SetFontAndSize(helv, 8);

          // Insert Printed on field.
          cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + date, pageSize.GetRight(40), pageSize.GetBottom(30), 0);



          cb.EndText();



        }





      }




    }

}
