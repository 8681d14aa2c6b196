/*
 * Maps the DataAnnotations RangeAttribute to a jQuery Validate range rule, carrying the bounds
 * both inside the init text and as separate parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class RangeValidator : DataAnnotationsModelValidator<RangeAttribute>
    {
        private string _message = "There is a Range length for this item";

        public RangeValidator(ModelMetadata metadata, ControllerContext context, RangeAttribute attribute)
            : base(metadata, context, attribute)
        {
            // A null attribute message receives this default; otherwise the attribute's own
            // message is used.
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
                ValidationType = "jqv.range"
            };
            rule.ValidationParameters.Add("jQueryName", "range");
            // Minimum and Maximum are joined through their string forms, so bounds 1 and 10 give
            // range: [1,10].
            rule.ValidationParameters.Add("jQueryValidationInit", "range: [" +
                Attribute.Minimum + "," + Attribute.Maximum + "]");
            rule.ValidationParameters.Add("minimum", Attribute.Minimum);
            rule.ValidationParameters.Add("maximum", Attribute.Maximum);

            return new ModelClientValidationRule[] { rule };
        }
    }
}
