/*
 * Adapts DateAttribute for MVC. The message chosen in the constructor is shared by the attribute's
 * server check and the single "jqv.date" client rule, which names the jQuery Validation date
 * method.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class DateValidator : DataAnnotationsModelValidator<DateAttribute>
    {

        string _message = "Please enter a valid date.";

        public DateValidator(ModelMetadata metadata, ControllerContext context, DateAttribute attribute)
            : base(metadata, context, attribute)
        {

            // With no message on the attribute, the default is stored on it so server output
            // matches the client. Otherwise the attribute's own text is passed to the client
            // unchanged.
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
                ValidationType = "jqv.date"
            };

            rule.ValidationParameters.Add("jQueryName", "date");
            // The "date: true" string is the rule in plugin option syntax.
            rule.ValidationParameters.Add("jQueryValidationInit", "date: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
