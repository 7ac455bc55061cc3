/*
 * Pulls out the MethodInfo of the method called in a lambda expression; the typed overloads cast
 * to LambdaExpression and share one check on the body.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace jalvoTra.Extensions
{
    public static class SymbolExtensions
    {
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            return GetMethodInfo((LambdaExpression) expression);
        }

        public static MethodInfo GetMethodInfo<T>(Expression<Action<T>> expression)
        {
            return GetMethodInfo((LambdaExpression) expression);

        }

        /// <summary>
        /// The result must come straight from the call: with a value-type return boxed to a wider
        /// TResult, the body becomes a conversion and fails.
        /// </summary>
        public static MethodInfo GetMethodInfo<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            return GetMethodInfo((LambdaExpression) expression);
        }

        public static MethodInfo GetMethodInfo(LambdaExpression expression)
        {
            // Only a body that is directly a method call passes; a property access or a nested
            // expression throws.
            var unaryExpression = expression.Body as MethodCallExpression;
            if (unaryExpression == null)
            {
                throw new ArgumentException("Invalid Expression. Expression should consist of a Method call only.");
            }

            return unaryExpression.Method;
        }

    }
}
