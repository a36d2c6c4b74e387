// Stand-in for the third-party FileDb flat-file database library (namespace FileDbNs): record filters.
// A value matches when it equals the given text as a whole, ignoring case and surrounding spaces.
using System;
using System.Collections.Generic;

namespace FileDbNs
{
    public enum ComparisonOperatorEnum { Equal, NotEqual }

    public enum MatchTypeEnum { Loose, IgnoreCase }

    public enum BoolOpEnum { And, Or }

    public abstract class FilterNode
    {
        /// <summary>Whether the record passes, or null for an empty group, which leaves the result alone.</summary>
        internal abstract bool? Evaluate(Record record);
    }

    public class FilterExpression : FilterNode
    {
        private readonly string fieldName;
        private readonly string value;
        private readonly ComparisonOperatorEnum op;

        public FilterExpression(string fieldName, string value, ComparisonOperatorEnum op, MatchTypeEnum matchType)
        {
            this.fieldName = fieldName;
            this.value = value ?? "";
            this.op = op;
        }

        internal override bool? Evaluate(Record record)
        {
            bool equal = string.Equals(record.Text(fieldName).Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
            return op == ComparisonOperatorEnum.Equal ? equal : !equal;
        }
    }

    /// <summary>Read left to right: the first element's operator is ignored, each next one joins it with And/Or.</summary>
    public class FilterExpressionGroup : FilterNode
    {
        private readonly List<KeyValuePair<BoolOpEnum, FilterNode>> items = new List<KeyValuePair<BoolOpEnum, FilterNode>>();

        /// <summary>Adds a FilterExpression or a nested FilterExpressionGroup.</summary>
        public void Add(BoolOpEnum boolOp, FilterNode node)
        {
            items.Add(new KeyValuePair<BoolOpEnum, FilterNode>(boolOp, node));
        }

        internal bool IsMatch(Record record)
        {
            return Evaluate(record) ?? true;
        }

        internal override bool? Evaluate(Record record)
        {
            bool? result = null;
            foreach (var item in items)
            {
                bool? next = item.Value.Evaluate(record);
                if (next == null)
                {
                    continue;
                }
                result = result == null ? next : item.Key == BoolOpEnum.And ? result.Value && next.Value : result.Value || next.Value;
            }
            return result;
        }
    }
}
