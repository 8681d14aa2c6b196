/*
 * Adapts MaxLengthAttribute for MVC. The constructor fixes one error message, and
 * GetClientValidationRules emits a single "jqv.maxLength" rule. That rule carries the limit inside
 * a jQuery Validation maxlength setting and again as a separate maximum parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class MaxLengthValidator : DataAnnotationsModelValidator<MaxLengthAttribute>
    {

        string _message = "There is a maximum length for this item";

        public MaxLengthValidator(ModelMetadata metadata, ControllerContext context, MaxLengthAttribute attribute)
            : base(metadata, context, attribute)
        {

            // Storing the default on the attribute keeps the server's failure text equal to the
            // client's. A message already on the attribute goes to the client as written.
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
                ValidationType = "jqv.maxLength"
            };

            rule.ValidationParameters.Add("jQueryName", "maxlength");
            // MaximumLength 20 yields "maxlength: 20".
            rule.ValidationParameters.Add("jQueryValidationInit", "maxlength: " + Attribute.MaximumLength);
            // The limit is added as a boxed int, not text.
            rule.ValidationParameters.Add("maximum", Attribute.MaximumLength);

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
