using System;
using System.Web.Mvc;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// Posts form fields to a controller as the web app does, and makes values no other test uses.
    /// </summary>
    static class Form
    {
        public static T Post<T>(this T controller, params string[] nameValuePairs) where T : Controller
        {
            var form = new FormCollection();
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                form.Add(nameValuePairs[i], nameValuePairs[i + 1]);
            controller.ControllerContext = new ControllerContext();
            controller.ValueProvider = form.ToValueProvider();
            return controller;
        }

        public static string Tag()
        {
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        public static long Id()
        {
            return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0) & 0xFFFFFFFFFFFL;
        }
    }
}
