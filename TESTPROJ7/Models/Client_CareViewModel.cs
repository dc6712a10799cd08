namespace TESTPROJ7.Models
{
  using appMODEL;
  using System.Collections.Generic;
  using appBLL;
  using System.Reflection;

  /// <summary>
  /// Inherits Client_Care, so record fields and grid state bind from one request and go back as one
  /// JSON object.
  /// </summary>
  public class Client_CareViewModel : appMODEL.Client_Care
  {
    /* Data on Grid View */

    // Data and column to sort in List Display

    private long current_page_number;
    /// <summary>
    /// Set to 0 on first display; exports force it to 1.
    /// </summary>
    public long CurrentPageNumber { get { return current_page_number; } set { current_page_number = value; } }

  

    private long current_row_number;
    public long CurrentRowNumber { get { return current_row_number; } set { current_row_number = value; } }
    
    
    // Common to Search windows

    private long page_size;
    /// <summary>
    /// Page size used by the grid. Exports take PageSize2 instead.
    /// </summary>
    public long PageSize { get { return page_size; } set { page_size = value; } }

    private long total_pages;
    public long TotalPages { get { return total_pages; } set { total_pages = value; } }

    private long total_rows;
    public long TotalRows { get { return total_rows; } set { total_rows = value; } }

    // Responses from Search routines

    private List<string> return_message;
    /// <summary>
    /// Carries the BLL's message list back to the client with ReturnStatus.
    /// </summary>
    public List<string> ReturnMessage { get { return return_message; } set { return_message = value; } }

    private bool return_status;
    public bool ReturnStatus { get { return return_status; } set { return_status = value; } }
 
    // page 1
    private string sort_by;
    public string SortBy { get { return sort_by; } set { sort_by = value; } }

    private string sort_ascending_descending;
    public string SortAscendingDescending { get { return sort_ascending_descending; } set { sort_ascending_descending = value; } }

   

    private long previframeWidth;
    public long PreviframeWidth { get { return previframeWidth; } set { previframeWidth = value; } }

    private long previframeHeight;
    public long PreviframeHeight { get { return previframeHeight; } set { previframeHeight = value; } }


    // for XLS page

    private string sort_by2;
    /// <summary>
    /// The *2 fields hold the export's sort and page size. The controller copies them over SortBy,
    /// SortAscendingDescending and PageSize before the XLS or PDF search.
    /// </summary>
    public string SortBy2 { get { return sort_by2; } set { sort_by2 = value; } }

    private string sort_ascending_descending2;
    public string SortAscendingDescending2 { get { return sort_ascending_descending2; } set { sort_ascending_descending2 = value; } }

    private long page_size2;
    public long PageSize2 { get { return page_size2; } set { page_size2 = value; } }

    private string token_value;
    /// <summary>
    /// Sent back unchanged in the download cookie.
    /// </summary>
    public string download_token_value { get { return token_value; } set { token_value = value; } }


    //--------------------------------------------------------------------------

    // This simple function update or create a view model depending on what you send it.

    // For View Model or Database Model- Have to send database model.

    public void UpdateViewModel(object fromRecord, PropertyInfo[] fromFields)
    {

      // go through list and get propery name you Updateviewmodel and get the valu, Use helper function
      UtilitiesBLL.SetProperties(fromFields, fromRecord, this);
      
      
      
    }

    

   
    


  }
}
