/*
 * Adapts DateIsoAttribute for MVC. The constructor fixes the error message once, and
 * GetClientValidationRules returns exactly one "jqv.dateIso" rule carrying that message and the
 * dateISO method name.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class DateIsoValidator : DataAnnotationsModelValidator<DateIsoAttribute>
    {

        string _message = "Please enter a valid date (ISO).";

        public DateIsoValidator(ModelMetadata metadata, ControllerContext context, DateIsoAttribute attribute)
            : base(metadata, context, attribute)
        {

            // Writing the default back onto the attribute keeps server-side and client-side
            // failure text the same. A message the attribute already has is used as written.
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
                ValidationType = "jqv.dateIso"
            };

            rule.ValidationParameters.Add("jQueryName", "dateISO");
            // The same method name appears as a ready "dateISO: true" setting for client script.
            rule.ValidationParameters.Add("jQueryValidationInit", "dateISO: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
