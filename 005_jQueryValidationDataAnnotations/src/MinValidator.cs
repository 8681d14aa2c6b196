/*
 * Adapts MinAttribute for MVC. The constructor builds the error message, filling the default's
 * placeholder with the bound, and GetClientValidationRules returns one "jqv.min" rule with that
 * message, a min setting and a minimum parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class MinValidator : DataAnnotationsModelValidator<MinAttribute>
    {

        string _message = "Please enter a value greater than or equal to {0}.";

        public MinValidator(ModelMetadata metadata, ControllerContext context, MinAttribute attribute)
            : base(metadata, context, attribute)
        {

            // The default's placeholder {0} is filled with the minimum here, before the server's
            // own formatting could put the field name there.
            if (attribute.ErrorMessage == null)
            {
                // Minimum 5 turns the default into "Please enter a value greater than or equal to
                // 5.".
                _message = string.Format(_message, attribute.Minimum);
                attribute.ErrorMessage = _message;
            }
            else
            {
                // A message set on the attribute is used as is. The minimum is not formatted into
                // it.
                _message = attribute.ErrorMessage;
            }

        }

        public override IEnumerable<ModelClientValidationRule> GetClientValidationRules()
        {

            ModelClientValidationRule rule = new ModelClientValidationRule
            {
                ErrorMessage = _message,
                ValidationType = "jqv.min"
            };

            rule.ValidationParameters.Add("jQueryName", "min");
            // Minimum 5 gives "min: 5", and the minimum parameter holds 5 as an int.
            rule.ValidationParameters.Add("jQueryValidationInit", "min: " + Attribute.Minimum);
            rule.ValidationParameters.Add("minimum", Attribute.Minimum);

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
