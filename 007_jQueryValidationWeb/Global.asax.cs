using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using jQuery.Validation.DataAnnotations;

namespace jQuery.Validation.Web
{
    public class MvcApplication : HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Register", id = UrlParameter.Optional });
        }

        /// <summary>
        /// The jQuery validation adapters, and the validator set they were written for: MVC 3's
        /// implicit Required on value types and its client "number" rule carry no
        /// jQueryValidationInit, so they are left out.
        /// </summary>
        public static void RegisterValidation()
        {
            DataAnnotationsModelValidatorProvider.AddImplicitRequiredAttributeForValueTypes = false;
            ModelValidatorProviders.Providers.Remove(
                ModelValidatorProviders.Providers.OfType<ClientDataTypeModelValidatorProvider>().Single());
            jQueryDataAnnotationsProvider.RegisterAdapters();
        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
            RegisterValidation();
        }
    }
}
