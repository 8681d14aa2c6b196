<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<jQuery.Validation.Web.Models.Registration>" %>
<!DOCTYPE html>
<html>
<head>
    <title>Register</title>
    <script type="text/javascript" src="<%= Url.Content("~/node_modules/jquery/dist/jquery.js") %>"></script>
    <script type="text/javascript" src="<%= Url.Content("~/node_modules/jquery-validation/dist/jquery.validate.js") %>"></script>
    <script type="text/javascript" src="<%= Url.Content("~/node_modules/jquery-validation/dist/additional-methods.js") %>"></script>
</head>
<body>
    <h2>Register</h2>
    <% using (Html.BeginForm("Register", "Home")) { %>
        <%= Html.ValidationSummary(true) %>
        <p>
            <%= Html.LabelFor(m => m.UserName) %>
            <%= Html.TextBoxFor(m => m.UserName) %>
            <%= Html.ValidationMessageFor(m => m.UserName) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.EmailAddress) %>
            <%= Html.TextBoxFor(m => m.EmailAddress) %>
            <%= Html.ValidationMessageFor(m => m.EmailAddress) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.Password) %>
            <%= Html.PasswordFor(m => m.Password) %>
            <%= Html.ValidationMessageFor(m => m.Password) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.VerificationPassword) %>
            <%= Html.PasswordFor(m => m.VerificationPassword) %>
            <%= Html.ValidationMessageFor(m => m.VerificationPassword) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.Age) %>
            <%= Html.TextBoxFor(m => m.Age) %>
            <%= Html.ValidationMessageFor(m => m.Age) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.WebSite) %>
            <%= Html.TextBoxFor(m => m.WebSite) %>
            <%= Html.ValidationMessageFor(m => m.WebSite) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.BankBalance) %>
            <%= Html.TextBoxFor(m => m.BankBalance) %>
            <%= Html.ValidationMessageFor(m => m.BankBalance) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.CreditCard) %>
            <%= Html.TextBoxFor(m => m.CreditCard) %>
            <%= Html.ValidationMessageFor(m => m.CreditCard) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.Comments) %>
            <%= Html.TextBoxFor(m => m.Comments) %>
            <%= Html.ValidationMessageFor(m => m.Comments) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.BirthDate) %>
            <%= Html.TextBoxFor(m => m.BirthDate) %>
            <%= Html.ValidationMessageFor(m => m.BirthDate) %>
        </p>
        <p>
            <%= Html.LabelFor(m => m.ProfilePicture) %>
            <%= Html.TextBoxFor(m => m.ProfilePicture) %>
            <%= Html.ValidationMessageFor(m => m.ProfilePicture) %>
        </p>
        <p><input type="submit" value="Register" /></p>
    <% } %>
    <script type="text/javascript">
        $(function () {
            $("form").validate();
            <%= Html.jQueryValidationFor(m => m.UserName) %>
            <%= Html.jQueryValidationFor(m => m.EmailAddress) %>
            <%= Html.jQueryValidationFor(m => m.Password) %>
            <%= Html.jQueryValidationFor(m => m.VerificationPassword) %>
            <%= Html.jQueryValidationFor(m => m.Age) %>
            <%= Html.jQueryValidationFor(m => m.WebSite) %>
            <%= Html.jQueryValidationFor(m => m.BankBalance) %>
            <%= Html.jQueryValidationFor(m => m.CreditCard) %>
            <%= Html.jQueryValidationFor(m => m.Comments) %>
            <%= Html.jQueryValidationFor(m => m.BirthDate) %>
            <%= Html.jQueryValidationFor(m => m.ProfilePicture) %>
        });
    </script>
</body>
</html>
