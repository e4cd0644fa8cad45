/*
 * Reflection helpers. GetPropertyName reads a property name from a lambda's expression tree
 * without running it, and the BLL classes use it to build their mapping keys. SetProperty writes a
 * DTO property by name and turns DBNull into null, and GetPropertyValue reads a property by name.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Server.BusinessLogic.Helper
{
    public static class ReflectionUtility
    {
        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            // The cast throws InvalidCastException when the lambda body is anything but a member
            // access, such as () => x + 1.
            MemberExpression body = (MemberExpression)expression.Body;

            return body.Member.Name;
        }

        public static void SetProperty<T>(this DTOBase<T> dto, string propertyName, object value)
        {
            PropertyInfo propertyInfo = dto.GetType().GetProperty(propertyName);

            if (value is DBNull)
            {
                propertyInfo.SetValue(dto, null, null);
            }
            else if (propertyInfo.CanWrite)
            {
                propertyInfo.SetValue(dto, value, null);
            }
        }

        public static object GetPropertyValue(this object dto, string propertyName)
        {
            PropertyInfo propertyInfo = dto.GetType().GetProperty(propertyName);

            // An unknown property name yields null rather than an exception.
            return propertyInfo != null ? propertyInfo.GetValue(dto, null) : null;
        }
    }
}
