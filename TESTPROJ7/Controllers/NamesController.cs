using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using Microsoft.Win32;
using System.Data.OleDb;
using System.IO;
using System.Security.Principal;
using System.Data.SqlClient;
using appBLL;
using appMODEL;
using TESTPROJ7.Models;

namespace TESTPROJ7.Controllers
{
  /// <summary>
  /// This Controller encapsulates 4 major functions: Search, Create, Update, Delete, Plus PDF and XLS for Grid View,  
  /// It utilizes Non-Entity objectives to round trip model and data.
  /// The Update Model, is a direct Update to the Database. It uses a BLL File for minor User action 
  /// 
  /// Controller actions are based on standard .json data with parameter and model properties passed to and fro
  /// </summary>
  public class NamesController : Controller
  {  
     /// <summary>
     /// This method sets the NamesGrid to be displayed
     /// </summary>
     /// <returns></returns>
     public ActionResult DisplayNames()
     {
         NamesViewModel entityView = new NamesViewModel();
         entityView.TotalPages        = 0;
         entityView.TotalRows         = 0;
         entityView.CurrentPageNumber = 0;
         entityView.SortAscendingDescending = "DESC";
         ViewData.Model = entityView;

         return View("NamesGrid" );
     }

     /// <summary>
     /// This method provides a search list of Author using Pagination, with a max set in the buiness layer
     /// Model (form) properties are passed to business layer for processing.
     /// </summary>
     public PartialViewResult NamesSearch()
     {
         long CurrentRowNumber,   TotalPages;
         bool ReturnStatus;
         string ReturnMessage;

         NamesBLL entityBLL        = new NamesBLL();         //
         NamesViewModel entityView = new NamesViewModel();   // View Model

         // bind the values back to the model
         TryUpdateModel(entityView);

         List<appMODEL.Names> scripts = entityBLL.NamesSearch
             (
             entityView, 
              entityView.CurrentPageNumber, 
              entityView.PageSize, 
              entityView.SortBy, 
              entityView.SortAscendingDescending, 
              out CurrentRowNumber, 
              out TotalPages,
              out ReturnStatus,
              out ReturnMessage
              );

         // You can create data here
        ViewData["scripts"] = scripts;

         entityView.TotalPages  = TotalPages;
         entityView.TotalRows   = CurrentRowNumber;  
         entityView.ReturnStatus  = ReturnStatus;
         entityView.ReturnMessage = new List<String> { ReturnMessage };

         // you can create data here.
         ViewData.Model = entityView;

         return PartialView("NamesResults");

     }

     /// <summary>
     /// View Name Detail
     /// </summary>
     /// <returns></returns>
     public ActionResult NamesDetail()
     {
         bool ReturnStatus;
         string ReturnMessage;

         NamesBLL entityBLL        = new NamesBLL();
         NamesViewModel entityView = new NamesViewModel();

         ViewData.Model = entityView;

         List<NamesRiskLevelList>  NamesRiskLevelList = entityBLL.GetRiskLevels
         (out ReturnStatus, out ReturnMessage);
         ViewData["InRiskList"] = NamesRiskLevelList;  

         return View();
     }
    
     /// <summary>
     /// This method gets data for Update Edit View to display
     /// Model (form) properties are passed to business layer for processing.
     /// </summary>
     /// <returns></returns>
     public JsonResult GetNamesDetail()
     {
         bool   ReturnStatus;
         string ReturnMessage;
         List<string>  NamesMessage;

         NamesBLL entityBLL        = new NamesBLL();
         NamesViewModel entityView = new NamesViewModel();

         // bind the values back to the model - Bind Model to 'Names - Partial View'
        TryUpdateModel(entityView);

        appMODEL.Names entityDetail = entityBLL.GetNamesDetail
        ( entityView.Name_ID, 
          out ReturnStatus, 
          out ReturnMessage,  
          out NamesMessage 
        );

         entityView.UpdateViewModel(entityDetail, typeof(appMODEL.Names).GetProperties());

        // data is in viewData.model
        // set the developer error details, if any
        entityView.ReturnMessage = NamesMessage;
        entityView.ReturnStatus = ReturnStatus;

        // convert data to json using javascript serializer
        return Json(entityView);

     }

     /// <summary>
     /// This method provides the ability to Add a specific Article
     /// </summary>
     /// <returns></returns>
     public JsonResult AddNames()
     {
         // initialize business layer
       long CurrentPageNumber,   CurrentRowNumber;
       bool ReturnStatus;
       string ReturnMessage;

       NamesBLL entityBLL        = new NamesBLL();  
       NamesViewModel entityView = new NamesViewModel();

       // bind the values back to the model - Bind Model to AddNamesEdit
       TryUpdateModel(entityView);

       // all the work is done in the model - its RECORDS all the way down
       List<string> NamesMessage;
           appMODEL.Names  entityAdd = entityBLL.AddNames 
               (  entityView,
                  out CurrentPageNumber,
                  out CurrentRowNumber,
                  out NamesMessage,
                  out ReturnStatus,
                  out ReturnMessage
                  );

         // update properties
       entityView.UpdateViewModel(entityAdd, typeof(appMODEL.Names).GetProperties());

       // set the developer error details, if any
       entityView.ReturnMessage    = NamesMessage;
       entityView.ReturnStatus     = ReturnStatus;    
       entityView.CurrentPageNumber = CurrentPageNumber;    
       entityView.CurrentRowNumber = CurrentRowNumber;    
       
        // convert data to json using javascript serializer
       return Json(entityView);
     }

     /// <summary>
     /// This method provides the ability to update an existing Names
     /// </summary>
     /// <returns></returns>
     public JsonResult UpdateNames()
     {
         // initialize business layer
         long CurrentPageNumber,   CurrentRowNumber;
         bool ReturnStatus;
         NamesBLL entityBLL = new NamesBLL();
       
       // initialize the Names view model
         NamesViewModel entityView = new NamesViewModel();

       // bind the values back to the model - Bind Model to 'AddNamessEdit'
       TryUpdateModel(entityView);

       // all the work is done in the model - its RECORDS all the way down
       List<string>  NamesMessage;
           appMODEL.Names  entityUpdt = entityBLL.UpdateNames 
               (  entityView,
                  out CurrentPageNumber,
                  out CurrentRowNumber,
                  out ReturnStatus,
                  out NamesMessage
                  );

         // update properties
       entityView.UpdateViewModel(entityUpdt, typeof(appMODEL.Names).GetProperties());

        // data is in viewData.model
       // set the developer error details
       entityView.ReturnMessage = NamesMessage;
       entityView.ReturnStatus = ReturnStatus;    
       entityView.CurrentPageNumber = CurrentPageNumber;    
       entityView.CurrentRowNumber = CurrentRowNumber;    
        // put it back in the Modelview
       
        // convert data to json using javascript serializer
       return Json(entityView);
     }

     /// <summary>
     /// This method provides the ability to Delete a Names
     /// </summary>
     /// <returns></returns>
     public JsonResult DelNames()
     {
         // initialize business layer
         long CurrentPageNumber,   CurrentRowNumber;
         bool ReturnStatus;
         NamesBLL entityBLL = new NamesBLL();
       
       // initialize the Names view model
         NamesViewModel entityView = new NamesViewModel();

       // bind the values back to the model - Bind Model to 'AddNamessEdit'
       TryUpdateModel(entityView);

       // all the work is done in the model - its RECORDS all the way down
       List<string>  NamesMessage;
           appMODEL.Names  entityDel = entityBLL.DelNames 
               (  entityView,
                  out CurrentPageNumber,
                  out CurrentRowNumber,
                  out ReturnStatus,
                  out NamesMessage
                  );

         // update properties
       entityView.UpdateViewModel(entityDel, typeof(appMODEL.Names).GetProperties());

        // data is in viewData.model
       // set the developer error details
       entityView.ReturnMessage = NamesMessage;
       entityView.ReturnStatus = ReturnStatus;    
       entityView.CurrentPageNumber = CurrentPageNumber;    
       entityView.CurrentRowNumber = CurrentRowNumber;    
        // put it back in the Modelview
       
        // convert data to json using javascript serializer
       return Json(entityView);
     }

     /// <summary>
     /// This method provides the ability to Delete All Norm and Name data
     /// </summary>
     /// <returns></returns>
     public JsonResult DelNamesALL()
     {
         // initialize business layer
       long CurrentPageNumber,   CurrentRowNumber;
       bool ReturnStatus;

       NamesBLL entityBLL        = new NamesBLL();         //
       NamesViewModel entityView = new NamesViewModel();   // View Model

       // bind the values back to the model - Bind Model to 'AddNamessEdit'
       TryUpdateModel(entityView);

       List<string>  NamesMessage;
           appMODEL.Names  entityDel = entityBLL.DelNamesALL
               (  entityView,
                  out CurrentPageNumber,
                  out CurrentRowNumber,
                  out ReturnStatus,
                  out NamesMessage
                  );

       entityView.UpdateViewModel(entityDel, typeof(appMODEL.Names).GetProperties());

       // data is in viewData.model
       // set the developer error details
       entityView.ReturnMessage     = NamesMessage;
       entityView.ReturnStatus      = ReturnStatus;    
       entityView.CurrentPageNumber = CurrentPageNumber;    
       entityView.CurrentRowNumber  = CurrentRowNumber;    
        
       return Json(entityView);
     }

     /// <summary>
     /// This method provides a specific NamesTab for display (add/edit/del)
     /// </summary>
     /// <returns></returns>
     public ActionResult NamesTab()
     {
       NamesViewModel entityView = new NamesViewModel();

       ViewData.Model = entityView;

       return View();    
     }  

     /// <summary>
     /// This method provides a display to show name detail and analysis
     /// </summary>
     /// <returns></returns>
     public ActionResult NamesShow()
     {
         NamesViewModel entityView = new NamesViewModel();

         ViewData.Model = entityView;

         return View();    
     }  

    /// <summary>
     /// This method provides the ability to export Names data to xls (format) and excel
     /// </summary>
     /// <returns></returns>
    public ActionResult NamesXLS()
    {  
      // Download TOken Value retrieved from form outside ajax call
      bool ReturnStatus;
      string ReturnMessage;

      NamesBLL entityBLL        = new NamesBLL();         //
      NamesViewModel entityView = new NamesViewModel();   // View Model

      TryUpdateModel(entityView);

      entityView.CurrentPageNumber   = 1;
      entityView.SortBy              = entityView.SortBy2;
      entityView.SortAscendingDescending  = entityView.SortAscendingDescending2;
      entityView.PageSize            = entityView.PageSize2;

      Response.AppendCookie(new HttpCookie("fileDownloadTokenXLS", entityView.download_token_value));

      // call the search method to get the XLSX memory stream 
      MemoryStream XLSmemoryStream = entityBLL.NamesSearchXLS
        (  entityView, 
           entityView.SortBy,  
           entityView.SortAscendingDescending,
           out ReturnStatus, 
           out ReturnMessage
         );

      return File(XLSmemoryStream.ToArray(), "application/vnd.ms-excel", "Names.xls");
    }

    /// <summary>
    /// This method provides the ability to export PDF (format) to a PDF File
    /// </summary>
    public ActionResult NamesPDF()
    {
      long CurrentRowNumber, TotalPages;
      bool ReturnStatus;
      string ReturnMessage;
      
      NamesBLL entityBLL        = new NamesBLL();         //
      NamesViewModel entityView = new NamesViewModel();   // View Model

      TryUpdateModel(entityView);
      
      entityView.CurrentPageNumber   = 1;
      entityView.SortBy              = entityView.SortBy2;
      entityView.SortAscendingDescending   = entityView.SortAscendingDescending2;
      entityView.PageSize            = entityView.PageSize2;
      string logoImageFile           = Server.MapPath("~/Content/images/Schnauzer2.jpg");
      
      entityView.Logoimg             = logoImageFile;  

      Response.AppendCookie(new HttpCookie("fileDownloadToken", entityView.download_token_value));
      String pdfReport            = entityBLL.NamesSearchPDF
        (  entityView, 
           entityView.CurrentPageNumber,
           entityView.PageSize,
           entityView.SortBy,  
           entityView.SortAscendingDescending,
           out CurrentRowNumber, 
           out TotalPages,
           out ReturnStatus,
           out ReturnMessage
         );

      // HTML Header Stuff
      string htmlstring =  "";
      htmlstring += "<HTML>";
      string htmlendstring =  "";
      htmlendstring += "</HTML>";

      // reponse to end user logic
      Response.ContentType = "application/pdf";
      Response.AddHeader("content-disposition", "attachment;filename=Names.pdf");
      Response.Cache.SetCacheability(HttpCacheability.NoCache);

      // make sure html sring is in this format <html><body></body></html>
      StringWriter sw = new StringWriter();
      sw.Write(htmlstring);
      sw.Write(pdfReport);
      sw.Write(htmlendstring);

      // v.1.2 - processing html
      StringReader sr = new StringReader(sw.ToString());

      Document pdfDoc  = new Document(PageSize.A4, 10f, 10f, 20f, 50f);
      HTMLWorker htmlparser = new HTMLWorker(pdfDoc);
      PdfWriter writer = PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
      writer.PageEvent = new PageEvents();

      // set meta info for no human readable status
      pdfDoc.AddTitle("Cover Sheet");
      pdfDoc.AddSubject("Management Report");

      pdfDoc.Open();

      iTextSharp.text.Image PDFFormImage = iTextSharp.text.Image.GetInstance(Server.MapPath("~/Content/images/Schnauzer2.jpg"));

      // top right, smaller logo
      PDFFormImage.SetAbsolutePosition(470, 795);
      pdfDoc.Add(PDFFormImage);
      
      htmlparser.Parse(sr);
      pdfDoc.Close();

      Response.Flush();
      Response.End();

      return new EmptyResult();
    }


    /// <summary> 
    /// Processing after Document is opened - 1st Pass
    /// Creates the Document Definition, meta data
    /// </summary> 
    public class PageEvents : PdfPageEventHelper
    {
     protected PdfTemplate total;
     protected BaseFont   helv;
     public override void OnOpenDocument(PdfWriter writer, Document document)
     {
      total = writer.DirectContent.CreateTemplate(100, 100);
      total.BoundingBox = new Rectangle(-20, -20, 100, 100);
      helv = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
     }


     //write on start of each page
     public override void OnStartPage(PdfWriter writer, Document document)
     {
         base.OnStartPage(writer, document);
         document.Add(new Paragraph("                                          "));
         document.Add(new Paragraph("           "));

         // top left, smaller logo - aligned with Header/Footer Line
         var PDFFormImage = Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/Content/images/Schnauzer2.jpg"));
         PDFFormImage.SetAbsolutePosition(4, 795);

         document.Add(PDFFormImage);


     }

     //write the total page count on close of the document
     public override void OnCloseDocument(PdfWriter writer, Document document)
     {
      total.BeginText();
      total.SetFontAndSize(helv, 8);
      total.SetTextMatrix(0, 0);
      int intPageNumber = (writer.PageNumber - 1);
      total.ShowText((System.Convert.ToString(intPageNumber)));
      total.EndText();
     }

     /// <summary>
     /// Processing after Page is Ended.
     /// </summary>
     public override void OnEndPage(PdfWriter writer, Document document)
     {
         base.OnEndPage(writer, document);

         string strPrintDate = DateTime.Now.ToString("dd MMMMM, yyyy");


         iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;
         int pageN = writer.PageNumber;
         String text = "Page " + pageN + " of ";
         float len = helv.GetWidthPoint(text, 8);
         iTextSharp.text.Rectangle pageSize = document.PageSize;
         cb.SetRGBColorFill(100, 100, 100);
         
         cb.BeginText();

         cb.SetFontAndSize(helv, 8);
         cb.SetTextMatrix (pageSize.GetLeft(40), pageSize.GetBottom(30));
         cb.ShowText(text);
         cb.EndText();
         cb.AddTemplate(total, pageSize.GetLeft(40) + len + 2, pageSize.GetBottom(30));

         // write the footer
         cb.BeginText();
         cb.SetFontAndSize(helv, 8);
         cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + strPrintDate , pageSize.GetRight(40), pageSize.GetBottom(30), 0);
         cb.EndText();
     }
    }
  }
}
