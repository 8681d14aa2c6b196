/*
 * Maps each attribute type to the MVC adapter that turns it into client rules, by registering the
 * pairs with DataAnnotationsModelValidatorProvider in one static call. The private constructor
 * stops the class being instantiated from outside.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace jQuery.Validation.DataAnnotations
{
    public sealed class jQueryDataAnnotationsProvider
    {
        private jQueryDataAnnotationsProvider()
        {
        }

        /// <summary>
        /// Registration changes MVC's static adapter table, so it affects only validators built
        /// after this call and belongs in application startup. Each adapter needs a constructor
        /// taking metadata, controller context and the attribute, as the validators here have.
        /// </summary>
        public static void RegisterAdapters()
        {
            // RequiredAttribute, RangeAttribute and the other names here resolve to the classes
            // declared in this namespace. Those take precedence over same-named types brought in
            // by the System.ComponentModel.DataAnnotations using.
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(RequiredAttribute), typeof(RequiredValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(MinLengthAttribute), typeof(MinLengthValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(MaxLengthAttribute), typeof(MaxLengthValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(RangeLengthAttribute), typeof(RangeLengthValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(MinAttribute), typeof(MinValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(MaxAttribute), typeof(MaxValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(RangeAttribute), typeof(RangeValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(EmailAttribute), typeof(EmailValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(UrlAttribute), typeof(UrlValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(DateAttribute), typeof(DateValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(DateIsoAttribute), typeof(DateIsoValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(DateDeAttribute), typeof(DateDeValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(NumberAttribute), typeof(NumberValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(NumberDeAttribute), typeof(NumberDeValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(DigitsAttribute), typeof(DigitsValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(CreditCardAttribute), typeof(CreditCardValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(AcceptAttribute), typeof(AcceptValidator));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(EqualToAttribute), typeof(EqualToValidator));

        }
    }
} 
