/*
 * Turns a deserialized Filter into a LINQ predicate and applies it to an IQueryable. ApplyFilter
 * picks AND or OR joining from the logic text. The matching Get...FilterExpression method folds
 * one sub-expression per FilterValue over a single shared parameter. BuildFilterExpression
 * resolves each field by reflection, requires the FilterAble attribute, converts the value text to
 * the property type and maps the operator code to a comparison.
 */
using FilterTool.Attributes;
using FilterTool.Exceptions;
using FilterTool.Extensions;
using FilterTool.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace FilterTool.Implementations
{
    /// <summary>
    /// Filter Generator to return query by specific rules
    /// </summary>
    /// <typeparam name="T">The type of the filter.</typeparam>
    public static class FilterGenerator<T>
    {
        /// <summary>
        /// Applies the filter.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>Query with filter applied.</returns>
        public static IQueryable<T> ApplyFilter(IQueryable<T> query, Filter filter)
        {
            // A missing filter or an empty list leaves the query untouched, with no Where added.
            if (filter == null || filter.Filters == null || filter.Filters.Count == 0) { return query; }

            Expression<Func<T, bool>>? filterExpression = null;

            // A null or empty logic is written back into the caller's Filter object as "and", so
            // that instance reads as AND afterwards.
            if (string.IsNullOrEmpty(filter.Logic))
            {
                filter.Logic = FilterLogics.AND; // Default AND
            }


            // Logic is matched case-insensitively, so "AND" works; any other word matches neither
            // branch, leaves filterExpression null and returns the query unfiltered.
            if (filter.Logic?.ToLower() == FilterLogics.AND.ToLower())
            {
                filterExpression = GetAndFilterExpression(filter.Filters);
            }

            if (filter.Logic?.ToLower() == FilterLogics.OR.ToLower())
            {
                filterExpression = GetOrFilterExpression(filter.Filters);
            }

            if (filterExpression == null) { return query; }

            return query.Where(filterExpression);
        }

        /// <summary>
        /// Gets the and filter expression.
        /// </summary>
        /// <param name="filters">The filters.</param>
        private static Expression<Func<T, bool>>? GetAndFilterExpression(List<FilterValue> filters)
        {
            if (filters == null || filters.Count == 0) { return null; }

            // One parameter instance is shared by every sub-expression, and the final lambda must
            // bind that same object or its body would refer to an undefined variable.
            var parameter = Expression.Parameter(typeof(T), "x");
            Expression? combinedExpression = null;

            foreach (var filter in filters)
            {
                var filterExpression = BuildFilterExpression(filter, parameter);
                // Entries with no field or a blank value yield null and are skipped without
                // breaking the chain; filters A, skipped, B give A AndAlso B.
                if (filterExpression != null)
                {
                    combinedExpression = combinedExpression == null
                        ? filterExpression
                        : Expression.AndAlso(combinedExpression, filterExpression);
                }
            }

            // If every entry was skipped, the predicate becomes constant false, so the query
            // returns no rows instead of all rows.
            if (combinedExpression == null)
            {
                combinedExpression = Expression.Constant(false);
            }

            return Expression.Lambda<Func<T, bool>>(combinedExpression, parameter);
        }

        /// <summary>
        /// Gets the or filter expression.
        /// </summary>
        /// <param name="filters">The filters.</param>
        private static Expression<Func<T, bool>>? GetOrFilterExpression(List<FilterValue> filters)
        {
            if (filters == null || filters.Count == 0) { return null; }

            var parameter = Expression.Parameter(typeof(T), "x");
            Expression combinedExpression = null;

            foreach (var filter in filters)
            {
                var filterExpression = BuildFilterExpression(filter, parameter);
                if (filterExpression != null)
                {
                    // Same folding as the AND case but with OrElse; A, B, C nest as (A OrElse B)
                    // OrElse C.
                    combinedExpression = combinedExpression == null
                        ? filterExpression
                        : Expression.OrElse(combinedExpression, filterExpression);
                }
            }

            if (combinedExpression == null)
            {
                combinedExpression = Expression.Constant(false);
            }

            return Expression.Lambda<Func<T, bool>>(combinedExpression, parameter);
        }

        /// <summary>
        /// Builds the filter expression.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="parameter">The parameter.</param>
        private static Expression BuildFilterExpression(FilterValue filter, ParameterExpression parameter)
        {
            // Blank field names and values whose text is empty or whitespace return null here,
            // which both callers treat as "skip this entry".
            if (filter.Field == null || string.IsNullOrEmpty(filter.Field)) { return null; }
            if (filter.Value == null || string.IsNullOrWhiteSpace(filter.Value.ToString())) { return null; }

            // Expression.Property throws if T has no such property, so the attribute check below
            // runs only for names that resolve.
            var member = Expression.Property(parameter, filter.Field);
            var propertyType = ((PropertyInfo)member.Member).PropertyType;

            var attributes = ((PropertyInfo)member.Member).GetPropertyDescriptor().Attributes;
            // Only properties carrying FilterAble pass; any other property raises
            // InvalidFilterFieldException before its value is converted.
            var isFilterAble = attributes.Matches(new FilterAbleAttribute());

            if (!isFilterAble)
            {
                throw new InvalidFilterFieldException(filter.Field);
            }

            var propertyConvert = System.ComponentModel.TypeDescriptor.GetConverter(propertyType);
            if (!propertyConvert.CanConvertFrom(typeof(string))) { throw new NotSupportedException(); }

            // The value's ToString text is parsed with the invariant culture and wrapped in a
            // Convert to the property type; value "42" on an int property becomes constant 42, and
            // gt then yields x.Prop > 42.
            var valueConverted = Expression.Convert(Expression.Constant(propertyConvert.ConvertFromInvariantString(filter.Value?.ToString() ?? "")), propertyType);

            // Codes are lowercased first, so "GT" equals "gt"; a null or unknown code reaches
            // default and throws UnsupportedFilterOperatorException.
            switch (filter.Operator?.ToLower())
            {
                case FilterOperators.Equal:
                    return Expression.Equal(member, valueConverted);
                case FilterOperators.NotEqual:
                    return Expression.NotEqual(member, valueConverted);
                case FilterOperators.LessThan:
                    return Expression.LessThan(member, valueConverted);
                case FilterOperators.LessThanOrEqual:
                    return Expression.LessThanOrEqual(member, valueConverted);
                case FilterOperators.GreaterThan:
                    return Expression.GreaterThan(member, valueConverted);
                case FilterOperators.GreaterThanOrEqual:
                    return Expression.GreaterThanOrEqual(member, valueConverted);
                case FilterOperators.Contains:
                    // Binds string.Contains(string) with the member as the instance and the
                    // converted value as the argument.
                    var method = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                    return Expression.Call(member, method, valueConverted);
                default:
                    throw new UnsupportedFilterOperatorException(filter.Operator);
            }
        }
    }
}
