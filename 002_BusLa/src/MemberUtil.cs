/*
 * Turns a lambda such as x => x.Name or x => x.Save() into the reflected member it names, so
 * callers can refer to properties and methods without string literals. The Func overloads cover
 * members that return a value and the Action overloads cover void calls; all four public methods
 * funnel into one parser.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

public static class MemberUtil
{
    public static string MemberName<TType, TResult>(Expression<Func<TType, TResult>> member)
    {
        return MemberInfo(member).Name;
    }

    public static MemberInfo MemberInfo<TType, TResult>(Expression<Func<TType, TResult>> member)
    {
        return ParseMemberInfo(member);
    }

    public static string MemberName<TType>(Expression<Action<TType>> member)
    {
        return MemberInfo(member).Name;
    }

    public static MemberInfo MemberInfo<TType>(Expression<Action<TType>> member)
    {
        return ParseMemberInfo(member);
    }

    /// <summary>
    /// Unwraps any nested lambdas, then returns the MethodInfo for a call body or the PropertyInfo
    /// for a property access; a field access, a constant or a conversion node wrapped around the
    /// member throws NotSupportedException.
    /// </summary>
    private static MemberInfo ParseMemberInfo(Expression expression)
    {
        while (expression.NodeType == ExpressionType.Lambda)
            expression = ((LambdaExpression)expression).Body;
        switch (expression.NodeType)
        {
            case ExpressionType.Call:
                return ((MethodCallExpression)expression).Method;
            case ExpressionType.MemberAccess:
                if (((MemberExpression)expression).Member.MemberType != MemberTypes.Property)
                    throw new NotSupportedException("Unsupported MemberType (" + ((MemberExpression)expression).Member.Name + "-" + ((MemberExpression)expression).Member.MemberType + ")");
                return ((MemberExpression)expression).Member;
        }
        throw new NotSupportedException("Unable to parse " + expression.NodeType);
    }
}
