/*
 * Adapts UrlAttribute for MVC. The constructor chooses one error message for the attribute and
 * this adapter, and GetClientValidationRules returns a single "jqv.url" rule naming the jQuery
 * Validation url method.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class UrlValidator : DataAnnotationsModelValidator<UrlAttribute>
    {

        string _message = "Please enter a valid URL.";

        public UrlValidator(ModelMetadata metadata, ControllerContext context, UrlAttribute attribute)
            : base(metadata, context, attribute)
        {

            // Setting the default on the attribute makes server-side failures show the same text
            // as the client. An explicit message reaches the client without formatting.
            if (attribute.ErrorMessage == null)
            {
                attribute.ErrorMessage = _message;
            }
            else
            {
                _message = attribute.ErrorMessage;
            }

        }

        public override IEnumerable<ModelClientValidationRule> GetClientValidationRules()
        {

            ModelClientValidationRule rule = new ModelClientValidationRule
            {
                ErrorMessage = _message,
                ValidationType = "jqv.url"
            };

            rule.ValidationParameters.Add("jQueryName", "url");
            // "url: true" repeats the rule in plugin option form.
            rule.ValidationParameters.Add("jQueryValidationInit", "url: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
