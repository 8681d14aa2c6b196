/*
 * Adapts DateDeAttribute for MVC. The constructor settles one error message shared by the
 * attribute and this adapter, and GetClientValidationRules sends that message in a single
 * "jqv.dateDe" rule naming the jQuery Validation dateDE method.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class DateDeValidator : DataAnnotationsModelValidator<DateDeAttribute>
    {

        string _message = "Bitte geben Sie ein gültiges Datum ein.";

        public DateDeValidator(ModelMetadata metadata, ControllerContext context, DateDeAttribute attribute)
            : base(metadata, context, attribute)
        {

            // A missing message is replaced by the German default, so server failures report the
            // same text as the client. An explicit message reaches the client unformatted.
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
                ValidationType = "jqv.dateDe"
            };

            rule.ValidationParameters.Add("jQueryName", "dateDE");
            // jQueryValidationInit carries the rule in the plugin's "name: value" option form.
            rule.ValidationParameters.Add("jQueryValidationInit", "dateDE: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
