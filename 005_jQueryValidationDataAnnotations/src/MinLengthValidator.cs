/*
 * Adapts MinLengthAttribute for MVC. The constructor settles one error message, and
 * GetClientValidationRules returns a single "jqv.minLength" rule with the limit in a jQuery
 * Validation minlength setting and as a minimum parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class MinLengthValidator : DataAnnotationsModelValidator<MinLengthAttribute>
    {

        string _message = "There is a minimum length for this item";

        public MinLengthValidator(ModelMetadata metadata, ControllerContext context, MinLengthAttribute attribute)
            : base(metadata, context, attribute)
        {

            // Putting the default on the attribute makes the server-side failure text match the
            // client. An explicit message on the attribute is sent to the client unformatted.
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
                ValidationType = "jqv.minLength"
            };

            rule.ValidationParameters.Add("jQueryName", "minlength");
            // MinimumLength 3 yields "minlength: 3".
            rule.ValidationParameters.Add("jQueryValidationInit", "minlength: " + Attribute.MinimumLength);
            // The limit is also passed on its own as an int.
            rule.ValidationParameters.Add("minimum", Attribute.MinimumLength);

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
