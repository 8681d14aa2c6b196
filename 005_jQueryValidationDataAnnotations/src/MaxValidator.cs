/*
 * Adapts MaxAttribute for MVC. The constructor chooses the error message, falling back to the
 * default when the attribute has none, and GetClientValidationRules returns one "jqv.max" rule
 * with the bound in a max setting and a maximum parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class MaxValidator : DataAnnotationsModelValidator<MaxAttribute>
    {

        string _message = "There is a maximum length for this item";

        public MaxValidator(ModelMetadata metadata, ControllerContext context, MaxAttribute attribute)
            : base(metadata, context, attribute)
        {

            // The chosen text is written back to the attribute, so server-side and client-side
            // failures show the same message.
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
                ValidationType = "jqv.max"
            };

            rule.ValidationParameters.Add("jQueryName", "max");
            // Maximum 10 gives "max: 10", and the maximum parameter holds 10 as an int.
            rule.ValidationParameters.Add("jQueryValidationInit", "max: " + Attribute.Maximum);
            rule.ValidationParameters.Add("maximum", Attribute.Maximum);

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
