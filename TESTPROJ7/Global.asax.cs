/*
 * Registers the single route {controller}/{action}/{id} at startup, sending a bare URL to
 * Names/DisplayNames with id optional.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace TESTPROJ7
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Names", action = "DisplayNames", id = UrlParameter.Optional });
        }
    }
}
