/*
 * Adds paging and dynamic sorting to IQueryable sources. Sort builds an x => x.A.B lambda from a
 * dotted property path resolved by GetPropertyExpression, then calls Queryable.OrderBy or
 * OrderByDescending through an expression so the sort stays part of the query the provider runs.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using TestMaker.Framework.Constants;

namespace TestMaker.Framework.Extensions;

public static class QueryableExtensions
{
    public static IQueryable<T> Paginate<T>(this IQueryable<T> source,
        int skip,
        int take,
        out int count)
    {
        // Count is taken over the whole source before Skip and Take, so it reports the total
        // number of items rather than the page size, and it runs the query once just for counting.
        count = source.Count();
        return source.Skip(skip).Take(take);
    }

    public static IQueryable<T> Sort<T>(this IQueryable<T> source,
        string sort,
        string order = OrderConstants.Ascending)
    {
        if (string.IsNullOrEmpty(sort))
            return source;

        // Any order other than desc, compared case-insensitively, sorts ascending; for example
        // DESC descends but down ascends.
        if (string.IsNullOrEmpty(order)) order = OrderConstants.Ascending;

        var parameter = Expression.Parameter(typeof(T), "x");

        var property = GetPropertyExpression<T>(parameter, sort, out var returnType);

        var genericTypeArguments = new[] { source.ElementType, returnType };

        var lambda = Expression.Lambda(property, parameter);
        var methodName = order.ToLowerInvariant() == OrderConstants.Descending
            ? nameof(Queryable.OrderByDescending)
            : nameof(Queryable.OrderBy);
        var methodCallExpression = Expression.Call(typeof(Queryable),
            methodName, genericTypeArguments,
            source.Expression, lambda);

        return source.Provider.CreateQuery<T>(methodCallExpression);
    }

    private static Expression GetPropertyExpression<T>(ParameterExpression parameter, string propertyName,
        out Type returnType)
    {
        returnType = typeof(T);

        Expression property = parameter;

        // Walks the dotted path part by part with case-insensitive public-property lookup. A part
        // with no matching property is skipped, so customer.xyz.name resolves to x.Customer.Name
        // when Customer has Name; if no part matches, the lambda is just x => x.
        foreach (var nextPart in propertyName.Split('.'))
        {
            var nextProperty = returnType.GetProperty(nextPart,
                BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);

            if (nextProperty == null) continue;
            returnType = nextProperty.PropertyType;
            property = Expression.PropertyOrField(property, nextProperty.Name);
        }

        return property;
    }
}
