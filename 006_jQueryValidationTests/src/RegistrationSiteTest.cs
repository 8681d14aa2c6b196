using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using jQuery.Validation.DataAnnotations;
using jQuery.Validation.Web;
using jQuery.Validation.Web.Controllers;
using jQuery.Validation.Web.Models;
using NUnit.Framework;

namespace jQuery.Validation.Tests
{
    /// <summary>
    /// The registration site's controller and page helper, after the set-up that the application
    /// makes at start.
    /// </summary>
    [TestFixture]
    public class RegistrationSiteTest
    {
        private class ViewDataContainer : IViewDataContainer
        {
            public ViewDataDictionary ViewData { get; set; }
        }

        [OneTimeSetUp]
        public void StartApplication()
        {
            MvcApplication.RegisterValidation();
        }

        private static HomeController NewController()
        {
            var controller = new HomeController();
            var httpContext = new HttpContextWrapper(new HttpContext(
                new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter())));
            controller.ControllerContext = new ControllerContext(httpContext, new RouteData(), controller);
            return controller;
        }

        /// <summary>Binds the form as MVC does for the POST, which also validates it.</summary>
        private static ViewResult PostRegister(string form)
        {
            var controller = NewController();
            var bindingContext = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Registration)),
                ModelState = controller.ViewData.ModelState,
                ValueProvider = new NameValueCollectionValueProvider(HttpUtility.ParseQueryString(form), CultureInfo.InvariantCulture)
            };
            var registration = (Registration)new DefaultModelBinder().BindModel(controller.ControllerContext, bindingContext);
            return (ViewResult)controller.Register(registration);
        }

        private const string ValidForm = "UserName=alice&EmailAddress=someone@example.com&Password=secret1" +
            "&VerificationPassword=secret1&Age=30&BankBalance=12.5&CreditCard=446667651&BirthDate=1/1/2009";

        [Test]
        public void RegisterWithInvalidValuesShowsTheFormAgainWithTheMessages()
        {
            ViewResult result = PostRegister(ValidForm.Replace("alice", "abcdefghijk").Replace("Age=30", "Age=5"));

            Assert.AreEqual("", result.ViewName);
            Assert.AreEqual("abcdefghijk", ((Registration)result.Model).UserName);
            Assert.AreEqual("Only up to 10 chars please.", result.ViewData.ModelState["UserName"].Errors[0].ErrorMessage);
            Assert.AreEqual("Only Adults here. 18+", result.ViewData.ModelState["Age"].Errors[0].ErrorMessage);
        }

        [Test]
        public void RegisterWithDifferentPasswordsFailsTheModel()
        {
            ViewResult result = PostRegister(ValidForm.Replace("VerificationPassword=secret1", "VerificationPassword=secret2"));

            Assert.AreEqual("", result.ViewName);
            Assert.AreEqual("Please enter the same value again.", result.ViewData.ModelState[""].Errors[0].ErrorMessage);
        }

        [Test]
        public void RegisterWithValidValuesShowsTheConfirmation()
        {
            ViewResult result = PostRegister(ValidForm);

            Assert.AreEqual("Confirmation", result.ViewName);
            Assert.AreEqual("Model is Valid", result.ViewData["Message"]);
        }

        private static string RulesFor<TProperty>(Expression<System.Func<Registration, TProperty>> expression)
        {
            return RulesFor<Registration, TProperty>(expression);
        }

        private static string RulesFor<TModel, TProperty>(Expression<System.Func<TModel, TProperty>> expression) where TModel : new()
        {
            var controller = NewController();
            var viewData = new ViewDataDictionary<TModel>(new TModel());
            var viewContext = new ViewContext(controller.ControllerContext, new WebFormView(controller.ControllerContext, "~/Views/Home/Register.aspx"),
                viewData, new TempDataDictionary(), new StringWriter());
            var html = new HtmlHelper<TModel>(viewContext, new ViewDataContainer { ViewData = viewData });
            return html.jQueryValidationFor(expression).ToString();
        }

        /// <summary>Two equal-to pairs, and a field with one of MVC's own data annotations.</summary>
        [EqualTo("VerificationPassword", "Password")]
        [EqualTo("VerificationEmail", "Email")]
        public class Account
        {
            public string Password { get; set; }
            public string VerificationPassword { get; set; }
            [System.ComponentModel.DataAnnotations.StringLength(20)]
            [Email]
            public string Email { get; set; }
            public string VerificationEmail { get; set; }
        }

        [Test]
        public void EveryEqualToPairOfAModelIsValidated()
        {
            var account = new Account { Password = "a", VerificationPassword = "b", Email = "c@example.com", VerificationEmail = "d@example.com" };
            var metadata = ModelMetadataProviders.Current.GetMetadataForType(() => account, typeof(Account));

            Assert.AreEqual(2, ModelValidator.GetModelValidator(metadata, NewController().ControllerContext).Validate(null).Count());
        }

        [Test]
        public void JQueryValidationForLeavesRulesWithoutAJQueryFormToTheServer()
        {
            Assert.AreEqual("$(\"#Email\").rules(\"add\", {email: true ,messages: {email: \"Please enter a valid email address.\"}});",
                RulesFor((Account m) => m.Email));
        }

        [Test]
        public void JQueryValidationForWritesTheRulesAndMessagesOfEachField()
        {
            string userName = RulesFor(m => m.UserName);
            StringAssert.StartsWith("$(\"#UserName\").rules(\"add\", {", userName);
            StringAssert.Contains("maxlength: 10 ,", userName);
            StringAssert.Contains("required: true ,", userName);
            StringAssert.Contains("maxlength: \"Only up to 10 chars please.\"", userName);
            StringAssert.Contains("required: \"Yo, I am required.\"", userName);

            string age = RulesFor(m => m.Age);
            StringAssert.Contains("digits: true ,", age);
            StringAssert.Contains("min: 18 ,", age);
            StringAssert.Contains("max: 110 ,", age);
            StringAssert.DoesNotContain("required", age);

            Assert.AreEqual("$(\"#BankBalance\").rules(\"add\", {number: true ,messages: {number: " +
                "\"xyz is not a blance, only numbers please oh and decimal places if you want.\"}});", RulesFor(m => m.BankBalance));
            StringAssert.Contains("accept: \"jpg|jpeg|png|gif\" ,", RulesFor(m => m.ProfilePicture));
        }

        [Test]
        public void JQueryValidationForPutsEqualToOnTheVerificationFieldAlone()
        {
            string verificationPassword = RulesFor(m => m.VerificationPassword);
            StringAssert.Contains("equalTo: \"#Password\" ,", verificationPassword);
            StringAssert.Contains("equalTo: \"Please enter the same value again.\"", verificationPassword);
            StringAssert.DoesNotContain("equalTo", RulesFor(m => m.Password));
        }
    }
}
