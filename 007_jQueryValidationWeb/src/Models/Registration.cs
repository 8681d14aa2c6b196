/*
 * Declares the registration form's fields and the validation rules on each, written as attributes
 * from the nested DataAnnotations namespace. The controller's POST action checks model state built
 * from this type. A class-level attribute ties the two password properties together.
 */
using System.Web;

namespace jQuery.Validation.Web.Models
{
    using DataAnnotations;

    /// <summary>
    /// Sits on the class because it names two properties, VerificationPassword first and Password
    /// second.
    /// </summary>
    [EqualTo("VerificationPassword", "Password")]
    public class Registration
    {
        [MaxLength(10, ErrorMessage = "Only up to 10 chars please.")]
        [Required(ErrorMessage="Yo, I am required.")]
        public string UserName { get; set; }
        [MinLength(10, ErrorMessage="Atleast 10 chars are required.")]
        [Required(ErrorMessage="Yo, I fill me out.")]
        [Email]
        public string EmailAddress { get; set; }
        [Required]
        [RangeLength(6,8, ErrorMessage="6-8 chars please")]
        public string Password { get; set; }
        [Required]
        public string VerificationPassword { get; set; }
        /// <summary>
        /// Age is a non-nullable int, so it always holds a value, and Min and Max bound it to 18
        /// through 110.
        /// </summary>
        [Max(110, ErrorMessage="You look to young to be that older than 110.")]
        [Digits]
        [Min(18, ErrorMessage="Only Adults here. 18+")]
        public int Age { get; set; }
        [Url(ErrorMessage ="Urls only.")]
        public string WebSite { get; set; }
        [Number(ErrorMessage = "xyz is not a blance, only numbers please oh and decimal places if you want.")]
        public decimal BankBalance { get; set; }
        [CreditCard(ErrorMessage ="You need to enter a real CC number. 1234 5678 9101 1121, doesnt work.")]
        public string CreditCard { get; set; }
        [RangeLength(10,20)]
        public string Comments { get; set; }
        [Date(ErrorMessage="Enter a real date please. 1/1/2009 come on anything please. ")]
        [Required]
        public string BirthDate { get; set; }
        [Accept("jpg|jpeg|png|gif", ErrorMessage="Pictures only")]
        public string ProfilePicture { get; set; }

    }
}
