/*
 * Reads a property name out of a lambda such as () => Name. FindMemberExpression accepts a body
 * that is either a member access or a Convert wrapping one. GetPropertyNameFromExpression keeps
 * the result only if that member is a property, returning null otherwise.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EvvoNor.Utils.CommandBuilder
{
    public static class MvxPropertyNameExtensionMethods
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPropertyNameFromExpression<T>(this object target, Expression<Func<T>> expression)
        {
            var memberExpression = FindMemberExpression(expression);
            var propertyInfo = memberExpression == null ? null : memberExpression.Member as PropertyInfo;

            return propertyInfo != null ? propertyInfo.Name :
                                     null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MemberExpression FindMemberExpression<T>(Expression<Func<T>> expression)
        {
            MemberExpression memberExpression = null;

            // A Convert node appears when the lambda's return type differs from the member's, for
            // example an int property read through Expression<Func<object>>, which boxes it.
            if (expression.Body.NodeType == ExpressionType.Convert)
            {
                var body = (UnaryExpression)expression.Body;
                memberExpression = body.Operand as MemberExpression;
            }
            else if (expression.Body.NodeType == ExpressionType.MemberAccess)
            {
                // Any other body shape, such as a method call, leaves memberExpression null.
                memberExpression = expression.Body as MemberExpression;
            }

            return memberExpression;
        }
    }

}
