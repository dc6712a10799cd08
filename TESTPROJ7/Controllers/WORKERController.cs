using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using iTextSharp.text;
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
  public class WORKERController : Controller
  {
      /// <summary>
      /// This method sets the WORKERGrid to be displayed
      /// </summary>
      /// <returns></returns>
      public ActionResult DisplayWORKER()
      {
          WORKERViewModel entityView = new WORKERViewModel();
          entityView.TotalPages         = 0;
          entityView.TotalRows          = 0;
          entityView.CurrentPageNumber  = 0;
          entityView.SortAscendingDescending = "DESC";
          ViewData.Model = entityView;

          return View("WORKERGrid");     
     }

     /// <summary>
     /// This method provides a search list of Author using Pagination, with a max set in the buiness layer
     /// Model (form) properties are passed to business layer for processing.
     /// </summary>
     public PartialViewResult WORKERSearch()
     {
         long CurrentRowNumber,   TotalPages;
         bool ReturnStatus;
         string ReturnMessage;

         WORKERBLL entityBLL        = new WORKERBLL();         //
         WORKERViewModel entityView = new WORKERViewModel();   // View Model

         // bind the values back to the model
         TryUpdateModel(entityView);

         List<appMODEL.WORKER> scripts = entityBLL.WORKERSearch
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

         return PartialView("WORKERResults");
 
     }
  }
}

namespace TESTPROJ7.Models
{
  // this class encapuslates the variables needed beyond
  // the appMODEL.WORKER class.
  /// <summary>
  /// This Model contains all the variables needed for the view and controller.
  /// Base Class is the associate Mapped Entities.
  /// </summary>
  public class WORKERViewModel : appMODEL.WORKER
  {
    // extend declarations 
    private long   _currentPageNumber;
    private long   _currentRowNumber;
    private long   _pageSize;
    private long   _totalPages;
    private long   _totalRows;
    private List<String> _returnMessage;
    private bool   _returnStatus;
    private string _sortBy;
    private string _sortAscending;
    private long _previframeWidth;
    private long _previframeHeight;
    private string _sortBy2;
    private string _sortAscendingDescending2;
    private long _pageSize2;

      private string _download_token_value;

    /// <summary>
    /// Current Page Number in error
    /// </summary>
    public long CurrentPageNumber
    {
        get { return _currentPageNumber; }
        set { _currentPageNumber = value; }
    }

    /// <summary>
    /// Current Record Number in error
    /// </summary>
    public long CurrentRowNumber
    {
        get { return _currentRowNumber; }
        set { _currentRowNumber = value; }
    }

    /// <summary>
    /// Page Size number
    /// </summary>
    public long PageSize
    {
        get { return _pageSize; }
        set { _pageSize = value; }
    }

    /// <summary>
    /// Total Pages available
    /// </summary>
    public long TotalPages
    {
        get { return _totalPages; }
        set { _totalPages = value; }
    }

    /// <summary>
    /// Total Rows Avaialble
    /// </summary>
    public long TotalRows
    {
        get { return _totalRows; }
        set { _totalRows = value; }
    }

    /// <summary>
    /// Return Message generated in processing
    /// </summary>
    public List<String> ReturnMessage
    {
        get { return _returnMessage; }
        set { _returnMessage = value; }
    }

    /// <summary>
    /// Return Status of TRUE or FALSE
    /// </summary>
    public bool ReturnStatus
    {
        get { return _returnStatus; }
        set { _returnStatus = value; }
    }

    /// <summary>
    /// Sort By Form variable
    /// </summary>
    public string SortBy
    {
        get { return _sortBy; }
        set { _sortBy = value; }
    }

    /// <summary>
    /// Sort Ascending: True (false) False (True)
    /// </summary>
    public string SortAscendingDescending
    {
        get { return _sortAscending; }
        set { _sortAscending = value; }
    }



    /// <summary>
    /// Preview Frame Width
    /// </summary>
    public long PreviframeWidth
    {
        get { return _previframeWidth; }
        set { _previframeWidth = value; }
    }

    /// <summary>
    /// Preview Frame Height
    /// </summary>
    public long PreviframeHeight
    {
        get { return _previframeHeight; }
        set { _previframeHeight = value; }
    }

    /// <summary>
    /// Sort By Form variable
    /// </summary>
    public string SortBy2
    {
        get { return _sortBy2; }
        set { _sortBy2 = value; }
    }

    /// <summary>
    /// Sort Ascending: True (false) False (True)
    /// </summary>
    public string SortAscendingDescending2
    {
        get { return _sortAscendingDescending2; }
        set { _sortAscendingDescending2 = value; }
    }

    /// <summary>
    /// Page Size number
    /// </summary>
    public long PageSize2
    {
        get { return _pageSize2; }
        set { _pageSize2 = value; }
    }

    /// <summary>
    /// Download  Token
    /// </summary>
    public string download_token_value
    {
        get { return _download_token_value; }
        set { _download_token_value = value; }
    }

    /// <summary>
    /// Update Mode, so dynamic vars can assimilte
    /// </summary>
    public void UpdateViewModel(object fromRecord, System.Reflection.PropertyInfo[] fromFields)
    {
        // Set Properties - Model - WORKER - came from WORKERMax
        UtilitiesBLL.SetProperties(fromFields, fromRecord, this);
    }
  }
}
