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
            var modeldata = new StringBuilder();
            var messages = new List<string>() { };
            var rules = new List<string>() { };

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

            // EqualTo sits on the model class rather than a property, so it is found on the
            // container type.
            var instance = ModelMetadata.FromLambdaExpression(
                expression, htmlHelper.ViewData).ContainerType.GetCustomAttributes(true);

            for (int index = 0; index < instance.Length; index++)
            {
                var item = (Attribute)instance[index];

                if (item.GetType().Equals(typeof(EqualToAttribute)))
                {
                    var target = (EqualToAttribute)item;
                    var factory = Expression.Parameter(typeof(TModel), "model");
                    var data =  Expression.Lambda<Func<TModel, TModel>>(factory, factory);
                    ModelMetadata.FromLambdaExpression(data, htmlHelper.ViewData);

                    // The validator gets metadata for the whole model, because the rule spans two
                    // properties.
                    var factory_1 = Expression.Parameter(typeof(TModel), "model");
                    var data_1 = Expression.Lambda<Func<TModel, TModel>>(factory_1, factory_1);
                    var val = new EqualToValidator(ModelMetadata.FromLambdaExpression(
                        data_1, htmlHelper.ViewData), htmlHelper.ViewContext.Controller.ControllerContext, target);

                    foreach (var targetrule in val.GetClientValidationRules())
                    {
                        // The rule is added only to the field named as the source, so the other
                        // field gets no equalTo check.
                        if (ExpressionHelper.GetExpressionText(expression) == target.SourceProperty)
                        {
                            rules.Add(targetrule.ValidationParameters["jQueryValidationInit"].ToString());

                            messages.Add(string.Format(@"{0}: ""{1}""",
                                targetrule.ValidationParameters["jQueryName"].ToString(), HttpUtility.JavaScriptStringEncode(targetrule.ErrorMessage)));
                        }
                    }
                }
            }

            modeldata.AppendFormat(
                "$(\"#{0}\").rules(\"add\", {{",
                htmlHelper.ViewData.TemplateInfo.GetFullHtmlFieldId(ExpressionHelper.GetExpressionText(expression)));

            for (int index = 0; index < rules.Count; index++)
            {
                // Each rule ends with a comma, so messages always follows a comma, even with no
                // rules.
                modeldata.AppendFormat(@"{0} ,", rules[index]);
            }

            modeldata.Append("messages: {");

            for (int index = 0; index < messages.Count; index++)
            {
                modeldata.Append(messages[index]);
                if (index != messages.Count - 1)
                {
                    modeldata.Append(",");
                }
            }

            // Closes the messages object and then the rules object.
            modeldata.Append("}});");

            return MvcHtmlString.Create(modeldata.ToString());
        }
    }
}
