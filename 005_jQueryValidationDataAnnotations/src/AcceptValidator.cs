/*
 * Turns an AcceptAttribute into one client rule for the jQuery Validate accept method. The rule
 * carries the allowed extension, both in the init text and as its own parameter, plus the error
 * message that the script helper emits.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class AcceptValidator : DataAnnotationsModelValidator<AcceptAttribute>
    {
        private string _message = "Please enter a value with a valid extension.";

        public AcceptValidator(ModelMetadata metadata, ControllerContext context, AcceptAttribute attribute)
            : base(metadata, context, attribute)
        {
            // A null message on the attribute gets the default written back into it, so server and
            // client show the same text; a custom message replaces the default here instead.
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
                ValidationType = "jqv.accept"
            };
            rule.ValidationParameters.Add("jQueryName", "accept");
            rule.ValidationParameters.Add("jQueryValidationInit", "accept: \"" + Attribute.Extension + "\"");
            rule.ValidationParameters.Add("extension", Attribute.Extension);

            return new ModelClientValidationRule[] { rule };
        }
    }
}
