/*
 * Builds a script that registers jQuery Validate rules for one model property. It first gathers
 * rules from the property's validators. It then adds equalTo rules from class-level
 * EqualToAttribute instances whose source is that property. Rule texts and their messages are kept
 * in two parallel lists, and both are joined at the end into a single rules("add") call on the
 * field's element.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using jQuery.Validation.DataAnnotations;
using System.Text;

namespace System.Web.Mvc.Html
{
    public static class jQueryValidationExtensions
    {
        /// <summary>
        /// Emits one script call that adds every rule and message for the field, for example
        /// $("#Email").rules("add", {email: true ,messages: {email: "..."}}); the field id is the one
        /// that the input helpers give the expression.
        /// </summary>
        public static MvcHtmlString jQueryValidationFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper,
        Expression<Func<TModel, TProperty>> expression)
        {
            var script = new StringBuilder();
            var messages = new List<string>();
            var rules = new List<string>();

            // Rules without jQueryValidationInit and jQueryName (those of MVC's own adapters) are
            // left to the server.
            foreach (var validator in ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).GetValidators(htmlHelper.ViewContext.Controller.ControllerContext))
            {
                foreach (var rule in validator.GetClientValidationRules())
                {
                    if (!rule.ValidationParameters.ContainsKey("jQueryValidationInit"))
                        continue;
                    rules.Add(rule.ValidationParameters["jQueryValidationInit"].ToString());

                    // Messages are escaped for the double-quoted script string.
                    messages.Add(string.Format(@"{0}: ""{1}""",
                        rule.ValidationParameters["jQueryName"].ToString(), HttpUtility.JavaScriptStringEncode(rule.ErrorMessage)));
                }
            }

            // Class-level EqualToAttribute instances live on the container type, not on the
            // property, so they are read here by reflection.
            var attributes = ModelMetadata.FromLambdaExpression(
                expression, htmlHelper.ViewData).ContainerType.GetCustomAttributes(true);

            for (int index = 0; index < attributes.Length; index++)
            {
                var attribute = attributes[index];

                if (attribute.GetType().Equals(typeof(EqualToAttribute)))
                {
                    var equalTo = (EqualToAttribute)attribute;

                    // The identity lambda model => model gives metadata for the whole model, which
                    // the validator's constructor needs.
                    var model = Expression.Parameter(typeof(TModel), "model");
                    var wholeModel = Expression.Lambda<Func<TModel, TModel>>(model, model);
                    var validator = new EqualToValidator(ModelMetadata.FromLambdaExpression(
                        wholeModel, htmlHelper.ViewData), htmlHelper.ViewContext.Controller.ControllerContext, equalTo);

                    foreach (var rule in validator.GetClientValidationRules())
                    {
                        // Only the source field gets the rule; the match is an exact,
                        // case-sensitive comparison with the expression text, such as Password for
                        // m => m.Password.
                        if (ExpressionHelper.GetExpressionText(expression) == equalTo.SourceProperty)
                        {
                            rules.Add(rule.ValidationParameters["jQueryValidationInit"].ToString());

                            messages.Add(string.Format(@"{0}: ""{1}""",
                                rule.ValidationParameters["jQueryName"].ToString(), HttpUtility.JavaScriptStringEncode(rule.ErrorMessage)));
                        }
                    }
                }
            }

            // Doubled braces in the format string are literal braces; the element id includes any
            // template prefix.
            script.AppendFormat(
                "$(\"#{0}\").rules(\"add\", {{",
                htmlHelper.ViewData.TemplateInfo.GetFullHtmlFieldId(ExpressionHelper.GetExpressionText(expression)));

            for (int index = 0; index < rules.Count; index++)
            {
                // Every rule ends with " ,", which stays valid because messages always follows.
                script.AppendFormat(@"{0} ,", rules[index]);
            }

            script.Append("messages: {");

            for (int index = 0; index < messages.Count; index++)
            {
                script.Append(messages[index]);
                // Messages are comma-separated with no trailing comma; when there are no rules at
                // all, the output is $("#X").rules("add", {messages: {}});.
                if (index != messages.Count - 1)
                {
                    script.Append(",");
                }
            }

            // Closes the messages object, the options object and the rules call.
            script.Append("}});");

            // MvcHtmlString keeps Razor from HTML-encoding the quotes in the script.
            return MvcHtmlString.Create(script.ToString());
        }
    }
}
