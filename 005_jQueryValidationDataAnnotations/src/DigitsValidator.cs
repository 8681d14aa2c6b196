/*
 * Adapts DigitsAttribute for MVC. The constructor picks one error message for both the attribute
 * and this adapter, and GetClientValidationRules returns a single "jqv.digits" rule with the
 * jQuery Validation digits method name.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class DigitsValidator : DataAnnotationsModelValidator<DigitsAttribute>
    {

        string _message = "Please enter only digits.";

        public DigitsValidator(ModelMetadata metadata, ControllerContext context, DigitsAttribute attribute)
            : base(metadata, context, attribute)
        {

            // Filling a null message with the default makes the server report the same text the
            // client shows. A message set on the attribute goes to the client without formatting.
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
                ValidationType = "jqv.digits"
            };

            rule.ValidationParameters.Add("jQueryName", "digits");
            // "digits: true" repeats the rule in the plugin's option form.
            rule.ValidationParameters.Add("jQueryValidationInit", "digits: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
