/*
 * Serves a registration form: GET hands the view an empty Registration, and POST either redisplays
 * the form or, once model state is valid, shows the Confirmation view.
 */
using System.Web;
using System.Web.Mvc;
using jQuery.Validation.Web.Models;

namespace jQuery.Validation.Web.Controllers
{
    [HandleError]
    public class HomeController : Controller
    {
        public ActionResult Confirmation()
        {
            ViewData["Message"] = "Welcome to ASP.NET MVC!";

            return View();
        }
        [HttpGet]
        public ActionResult Register()
        {
            Models.Registration input = new Registration();
            return View(input);
        }
        [HttpPost]
        public ActionResult Register(Models.Registration registration)
        {
            // Returning the bound model lets the form redisplay what the user entered.
            if(!ModelState.IsValid) return View(registration);
            ViewData["Message"] = "Model is Valid";

            return View("Confirmation");
        }
    }
}
