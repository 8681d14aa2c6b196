/*
 * Checks that two properties of one model hold equal values, on the server through a class-level
 * attribute and in the browser through a jQuery Validate equalTo rule. The attribute sits on the
 * model class, may appear several times, and names its source and target properties as strings.
 * The validator turns one attribute into a rule whose selector is the target's element id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class EqualToAttribute : ValidationAttribute
    {
        private string sourceProperty;
        private string targetProperty;

        public string SourceProperty { get { return sourceProperty; } set { sourceProperty = value; } }
        public string TargetProperty { get { return targetProperty; } set { targetProperty = value; } }
        public EqualToAttribute(string sourceProperty, string targetProperty)
        {
            SourceProperty = sourceProperty;
            TargetProperty = targetProperty;
        }

        /// <summary>
        /// Each instance is its own type id, so that two of these on one class are both kept.
        /// </summary>
        public override object TypeId { get { return this; } }

        /// <summary>
        /// Receives the whole model object, since the attribute targets classes; properties are
        /// looked up by name ignoring case, and Object.Equals treats two nulls as equal.
        /// </summary>
        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value);
            object sourceValue = properties.Find(SourceProperty, true).GetValue(value);
            object targetValue = properties.Find(TargetProperty, true).GetValue(value);

            return Object.Equals(sourceValue, targetValue);
        }
    }

    public class EqualToValidator : DataAnnotationsModelValidator<EqualToAttribute>
    {
        private string _message = "Please enter the same value again.";

        public EqualToValidator(ModelMetadata metadata, ControllerContext context, EqualToAttribute attribute)
            : base(metadata, context, attribute)
        {
            // A null attribute message takes the default; a given one replaces it.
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
                ValidationType = "jqv.equalTo"
            };
            rule.ValidationParameters.Add("jQueryName", "equalTo");
            // For TargetProperty Password this yields equalTo: "#Password", so the target's
            // element id must equal the property name.
            rule.ValidationParameters.Add("jQueryValidationInit", string.Format(@"equalTo: ""#{0}""",
                Attribute.TargetProperty));

            rule.ValidationParameters.Add("source", Attribute.SourceProperty);
            rule.ValidationParameters.Add("target", Attribute.TargetProperty);

            return new ModelClientValidationRule[] { rule };
        }
    }
}
