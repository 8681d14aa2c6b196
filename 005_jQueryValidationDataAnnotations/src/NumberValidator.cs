/*
 * Maps a NumberAttribute to one client rule that turns on the jQuery Validate number method,
 * together with the message that the script helper emits for it.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class NumberValidator : DataAnnotationsModelValidator<NumberAttribute>
    {
        private string _message = "Please enter a valid number.";
      
        public NumberValidator(ModelMetadata metadata, ControllerContext context, NumberAttribute attribute)
            : base(metadata, context, attribute)
        {
            // The default fills a missing attribute message so that server and client agree; a
            // message set on the attribute replaces the default.
            if (attribute.ErrorMessage == null)
                attribute.ErrorMessage = _message;
            else
                _message = attribute.ErrorMessage;
        }

        public override IEnumerable<ModelClientValidationRule> GetClientValidationRules()
        {
            var rule = new ModelClientValidationRule
            {
                ErrorMessage = _message,
                ValidationType = "jqv.number"
            };
            rule.ValidationParameters.Add("jQueryName", "number");
            rule.ValidationParameters.Add("jQueryValidationInit", "number: true" );

            return new ModelClientValidationRule[] { rule };
        }
    }
}
