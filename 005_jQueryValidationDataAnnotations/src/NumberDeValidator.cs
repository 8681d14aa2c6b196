/*
 * Adapts NumberDeAttribute for MVC. One error message is fixed in the constructor and sent to the
 * client in a single "jqv.numberDe" rule naming the jQuery Validation numberDE method.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public class NumberDeValidator : DataAnnotationsModelValidator<NumberDeAttribute>
    {

        string _message = "Bitte geben Sie eine Nummer ein.";

        public NumberDeValidator(ModelMetadata metadata, ControllerContext context, NumberDeAttribute attribute)
            : base(metadata, context, attribute)
        {

            // A missing message becomes the German default on the attribute, so the server reports
            // the same text as the client. A message the attribute already has is passed on
            // unformatted.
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
                ValidationType = "jqv.numberDe"
            };

            rule.ValidationParameters.Add("jQueryName", "numberDE");
            // "numberDE: true" is the rule in plugin option syntax.
            rule.ValidationParameters.Add("jQueryValidationInit", "numberDE: true");

            return new ModelClientValidationRule[] { rule };
        }
    }
} 
