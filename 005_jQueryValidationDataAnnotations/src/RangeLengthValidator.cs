/*
 * Adapts RangeLengthAttribute for MVC. The constructor fixes one error message, and
 * GetClientValidationRules emits a single "jqv.rangeLength" rule with both bounds in a jQuery
 * Validation rangelength setting and as separate minimum and maximum parameters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{

    public class RangeLengthValidator : DataAnnotationsModelValidator<RangeLengthAttribute>
    {

        string _message = "There is a Range length for this item";

        public RangeLengthValidator(ModelMetadata metadata, ControllerContext context, RangeLengthAttribute attribute)
            : base(metadata, context, attribute)
        {

            // The default stored on the attribute keeps the server's failure text equal to the
            // client's. A message already set is used unformatted on the client.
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
                ValidationType = "jqv.rangeLength"
            };

            rule.ValidationParameters.Add("jQueryName", "rangelength");
            // With 2 and 10 the setting reads "rangelength: [2, 10]", the two-element array form
            // that the plugin's rangelength rule takes.
            rule.ValidationParameters.Add("jQueryValidationInit",
                "rangelength: [" + Attribute.MinimumLength + ", " + Attribute.MaximumLength + "]");
            // These repeat the bounds as separate int parameters.
            rule.ValidationParameters.Add("minimum", Attribute.MinimumLength);
            rule.ValidationParameters.Add("maximum", Attribute.MaximumLength);

            return new ModelClientValidationRule[] { rule };
        }
    }
}
