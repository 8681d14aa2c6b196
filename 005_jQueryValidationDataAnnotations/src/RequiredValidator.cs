/*
 * Maps the DataAnnotations RequiredAttribute to a jQuery Validate required rule, which the script
 * helper adds alongside the field's other rules.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class RequiredValidator : DataAnnotationsModelValidator<RequiredAttribute>
    {
        private string _message = "This field is required.";

        public RequiredValidator(ModelMetadata metadata, ControllerContext context, RequiredAttribute attribute)
            : base(metadata, context, attribute)
        {
            // Writing the default into a null ErrorMessage makes the server message match the
            // client one; a supplied message replaces the default.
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
                ValidationType = "jqv.required"
            };
            rule.ValidationParameters.Add("jQueryName", "required");
            rule.ValidationParameters.Add("jQueryValidationInit", "required: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
}
