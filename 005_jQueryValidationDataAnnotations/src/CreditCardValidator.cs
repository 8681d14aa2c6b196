/*
 * Maps a CreditCardAttribute to a single client rule that switches on the jQuery Validate
 * creditcard method and carries the message to show.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class CreditCardValidator : DataAnnotationsModelValidator<CreditCardAttribute>
    {
        private string _message = "Please enter a valid credit card number.";

        public CreditCardValidator(ModelMetadata metadata, ControllerContext context, CreditCardAttribute attribute)
            : base(metadata, context, attribute)
        {
             // When the attribute has no message of its own, the default is stored into it so both
             // sides agree; otherwise the attribute's message replaces the default.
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
                ValidationType = "jqv.creditcard"
            };
            rule.ValidationParameters.Add("jQueryName", "creditcard");
            rule.ValidationParameters.Add("jQueryValidationInit", "creditcard: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
}
