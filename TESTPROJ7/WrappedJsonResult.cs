/*
 * Wraps JSON output inside an HTML textarea with id jsonResult and serves it as HTML.
 */
using System.Web.Mvc;

namespace TESTPROJ7
{
    public class WrappedJsonResult : JsonResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            context.HttpContext.Response.Write("<html><body><textarea id=\"jsonResult\" name=\"jsonResult\">");
            base.ExecuteResult(context);
            context.HttpContext.Response.Write("</textarea></body></html>");
            // The content type is set last, after the base result has written the JSON.
            context.HttpContext.Response.ContentType = "text/html";
        }
    }
}
