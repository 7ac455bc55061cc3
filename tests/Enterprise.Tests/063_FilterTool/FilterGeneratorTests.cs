/*
 * Drives FilterGenerator<Item>.ApplyFilter over three in-memory items and compares the ids that
 * survive, so each test reads as filter in, id list out. The tests pin down how entries combine:
 * the default, the case of the logic word, and an unknown logic word. They also pin down the
 * skipping of blank entries and the refusal of fields without [FilterAble] and of unknown
 * operators. The last tests cover how FilterHelper reads a JSON filter from the request query
 * string through an IHttpContextAccessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FilterTool.Attributes;
using FilterTool.Exceptions;
using FilterTool.Implementations;
using FilterTool.Models;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace Enterprise.Tests.FilterTool
{
    public class FilterGeneratorTests
    {
        /// <summary>
        /// Id and Name carry [FilterAble] and Secret does not, which is what lets
        /// FieldWithoutFilterAbleIsRejected check that unmarked properties are refused.
        /// </summary>
        public class Item
        {
            [FilterAble]
            public int Id { get; set; }

            [FilterAble]
            public string Name { get; set; }

            public string Secret { get; set; }
        }

        private static readonly Item[] Items =
        {
            new Item { Id = 1, Name = "alpha", Secret = "a" },
            new Item { Id = 2, Name = "beta", Secret = "b" },
            new Item { Id = 3, Name = "alphabet", Secret = "c" },
        };

        /// <summary>
        /// Projects the result to ids in source order, so expected arrays are written in ascending
        /// id order.
        /// </summary>
        private static List<int> Apply(Filter filter)
        {
            return FilterGenerator<Item>.ApplyFilter(Items.AsQueryable(), filter).Select(i => i.Id).ToList();
        }

        private static FilterValue Value(string field, string op, object value)
        {
            return new FilterValue { Field = field, Operator = op, Value = value };
        }

        [Fact]
        public void EntriesAreJoinedWithAndWhenNoLogicIsGiven()
        {
            // Id GT "1" keeps items 2 and 3 even though the value is a string and Id is an int. Of
            // those two only "alphabet" also passes the Name entry, which gives {3}.
            var filter = new Filter { Filters = new List<FilterValue> { Value("Name", "c", "alpha"), Value("Id", "GT", "1") } };

            Assert.Equal(new[] { 3 }, Apply(filter));
            // Once applied, the filter reports Logic as "and", although none was set on it.
            Assert.Equal("and", filter.Logic);
        }

        [Fact]
        public void OrLogicMatchesAnyEntry()
        {
            // "OR" in capitals still combines by or: Id 1 or Name "beta" gives {1, 2}.
            var filter = new Filter { Logic = "OR", Filters = new List<FilterValue> { Value("Id", "eq", 1), Value("Name", "eq", "beta") } };

            Assert.Equal(new[] { 1, 2 }, Apply(filter));
        }

        [Fact]
        public void OnlyBlankEntriesMatchNothing()
        {
            // The whitespace-only value and the null field are both dropped. With nothing else
            // left, the result is empty rather than the whole set.
            var filter = new Filter { Filters = new List<FilterValue> { Value("Name", "eq", " "), Value(null, "eq", "1") } };

            Assert.Empty(Apply(filter));
        }

        [Fact]
        public void UnknownLogicLeavesQueryUnfiltered()
        {
            // With a logic word it does not know, the generator returns every item, not none.
            var filter = new Filter { Logic = "xor", Filters = new List<FilterValue> { Value("Id", "eq", 1) } };

            Assert.Equal(new[] { 1, 2, 3 }, Apply(filter));
        }

        [Fact]
        public void FieldWithoutFilterAbleIsRejected()
        {
            var filter = new Filter { Filters = new List<FilterValue> { Value("Secret", "eq", "a") } };

            var ex = Assert.Throws<InvalidFilterFieldException>(() => Apply(filter));
            // The exception names the field that was refused.
            Assert.Equal("Secret", ex.FieldName);
        }

        [Fact]
        public void UnknownOperatorIsRejected()
        {
            var filter = new Filter { Filters = new List<FilterValue> { Value("Id", "like", 1) } };

            var ex = Assert.Throws<UnsupportedFilterOperatorException>(() => Apply(filter));
            Assert.Equal("like", ex.Operator);
        }

        private sealed class Accessor : IHttpContextAccessor
        {
            public HttpContext HttpContext { get; set; }
        }

        private static FilterHelper HelperFor(string queryString)
        {
            var context = new DefaultHttpContext();
            context.Request.QueryString = new QueryString(queryString);
            return new FilterHelper(new Accessor { HttpContext = context });
        }

        [Fact]
        public void FilterIsReadFromTheRequestQuery()
        {
            // Id lte 2 keeps 1 and 2, and Name neq "alpha" keeps 2 and 3. Joined by and, only 2
            // remains.
            var json = "{\"logic\":\"and\",\"filters\":[{\"field\":\"Id\",\"operator\":\"lte\",\"value\":2},{\"field\":\"Name\",\"operator\":\"neq\",\"value\":\"alpha\"}]}";

            // The JSON is escaped so its braces and quotes arrive as one query value.
            var filter = HelperFor("?filter=" + Uri.EscapeDataString(json)).GetFilter();

            Assert.Equal(new[] { 2 }, Apply(filter));
        }

        [Fact]
        public void MalformedFilterInQueryGivesNull()
        {
            // A truncated JSON value makes GetFilter return null rather than throw.
            Assert.Null(HelperFor("?filter=" + Uri.EscapeDataString("{\"filters\":[")).GetFilter());
        }
    }
}
