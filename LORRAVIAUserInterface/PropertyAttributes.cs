using System;
using System.Globalization;
using LORRAVIA.Unit;

namespace LORRAVIA
{
    /// <summary>
    /// Shows a property or field as a row of the property grid: its label and, in the longer
    /// forms, the range a written value must lie in (such as "[0,inf)") and the kind of unit it is
    /// shown in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DisplayPropertyAttribute : Attribute
    {
        public string DisplayName { get; }
        public string PropertyName { get; }
        public string Range { get; }
        public UnitType? UnitType { get; }

        public DisplayPropertyAttribute(string displayName, string propertyName)
        {
            DisplayName = displayName;
            PropertyName = propertyName;
        }

        public DisplayPropertyAttribute(string displayName, string range, UnitType unitType, string propertyName = null)
        {
            DisplayName = displayName;
            Range = range;
            UnitType = unitType;
            PropertyName = propertyName;
        }

        /// <summary>
        /// True when the value lies in Range, or when there is no range. A square bracket includes
        /// its bound, a parenthesis excludes it, and "inf" stands for infinity.
        /// </summary>
        public bool InRange(double value)
        {
            if (string.IsNullOrEmpty(Range))
            {
                return true;
            }
            string[] bounds = Range.Trim().Trim('[', ']', '(', ')').Split(',');
            double lower = ParseBound(bounds[0]);
            double upper = ParseBound(bounds[1]);
            bool aboveLower = Range.StartsWith("[") ? value >= lower : value > lower;
            bool belowUpper = Range.EndsWith("]") ? value <= upper : value < upper;
            return aboveLower && belowUpper;
        }

        private static double ParseBound(string bound)
        {
            bound = bound.Trim();
            if (bound == "inf" || bound == "+inf")
            {
                return double.PositiveInfinity;
            }
            if (bound == "-inf")
            {
                return double.NegativeInfinity;
            }
            return double.Parse(bound, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Makes a list property's row a choice among the list's items, shown by DisplayMember;
    /// choosing one writes its ValueMember into the owner's TargetProperty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ListComboPropertyAttribute : Attribute
    {
        public Type ItemType { get; }
        public string DisplayMember { get; }
        public string TargetProperty { get; }
        public string ValueMember { get; }

        public ListComboPropertyAttribute(Type itemType, string displayMember, string targetProperty, string valueMember)
        {
            ItemType = itemType;
            DisplayMember = displayMember;
            TargetProperty = targetProperty;
            ValueMember = valueMember;
        }
    }

    /// <summary>
    /// The row gets a command that opens the property's sub-dialog through the grid's launcher.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SubDialogPropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Writing the property rebuilds the grid, since it changes what the other rows show.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ResettingPropertyAttribute : Attribute
    {
    }
}
