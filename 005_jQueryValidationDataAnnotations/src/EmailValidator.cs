/*
 * Maps an EmailAttribute to one client rule that enables the jQuery Validate email method, with
 * the message that the script helper places under messages.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class EmailValidator : DataAnnotationsModelValidator<EmailAttribute>
    {
        private string _message = "Please enter a valid email address.";

        public EmailValidator(ModelMetadata metadata, ControllerContext context, EmailAttribute attribute)
            : base(metadata, context, attribute)
        {
            // A missing attribute message is filled with this default, keeping server and client
            // text the same; a supplied message overrides the default instead.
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
                ValidationType = "jqv.email"
            };
            rule.ValidationParameters.Add("jQueryName", "email");
            rule.ValidationParameters.Add("jQueryValidationInit", "email: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
}
