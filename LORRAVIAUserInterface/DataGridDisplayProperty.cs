using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using LORRAVIA.UserInterface;

namespace LORRAVIA
{
    /// <summary>
    /// One row of the property grid: a member of the owner read and written by reflection, or a
    /// heading when the owner has no member of the row's name.
    /// </summary>
    public class DataGridDisplayProperty : INotifyPropertyChanged
    {
        private readonly object _owner;
        private readonly MemberInfo _member;
        private readonly ListComboPropertyAttribute _listCombo;
        private readonly MemberInfo _listComboTarget;
        private readonly Action _regenerate;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Label { get; }
        public string UnitLabel { get; }
        public bool IsReadOnly { get; }
        public bool IsHeading => _member == null;
        /// <summary>
        /// 0 for a row of the root, 1 for a heading's child.
        /// </summary>
        public int Level { get; }
        public bool IsListCombo => _listCombo != null;
        public string DisplayMemberPath => _listCombo?.DisplayMember;
        /// <summary>
        /// Opens the row's sub-dialog; null when the member has none or the grid has no launcher.
        /// </summary>
        public ICommand SubDialogCommand { get; }

        public DataGridDisplayProperty(object owner, string name, int level, Units units, Action regenerate, LORRAVIAPropertySubDialogLauncher launcher)
        {
            _owner = owner;
            _regenerate = regenerate;
            Level = level;
            _member = FindMember(owner.GetType(), name);
            if (_member == null)
            {
                Label = name;
                IsReadOnly = true;
                return;
            }

            DisplayPropertyAttribute display = _member.GetCustomAttribute<DisplayPropertyAttribute>();
            Label = display?.DisplayName ?? name;
            if (display?.UnitType != null && units != null)
            {
                UnitLabel = Units.GetUnitLabel(display.UnitType.Value, units);
            }
            _listCombo = _member.GetCustomAttribute<ListComboPropertyAttribute>();
            if (_listCombo != null)
            {
                _listComboTarget = FindMember(owner.GetType(), _listCombo.TargetProperty);
                Items = Value as IEnumerable;
            }
            IsReadOnly = _member.GetCustomAttribute<ReadOnlyAttribute>()?.IsReadOnly == true || !IsWritable(_member);

            PropertyInfo property = _member as PropertyInfo;
            if (property != null && launcher != null && property.GetCustomAttribute<SubDialogPropertyAttribute>() != null)
            {
                SubDialogCommand = new RelayCommand((p) => { launcher.LaunchSubDialog(property, _owner); NotifyChange(); }, (p) => { return true; });
            }
        }

        /// <summary>
        /// The member's value. A written value is converted to the member's type; one that does not
        /// convert, lies outside the member's range, or goes to a read-only row is refused.
        /// </summary>
        public object Value
        {
            get { return _member == null ? null : GetMemberValue(_owner, _member); }
            set
            {
                if (!IsReadOnly && !IsListCombo)
                {
                    Write(_member, value);
                }
            }
        }

        /// <summary>
        /// The items of a ListComboProperty row, read once so that the choice keeps its items.
        /// </summary>
        public IEnumerable Items { get; }

        /// <summary>
        /// The item of a ListComboProperty row whose value member equals the owner's target
        /// property; choosing one writes its value member there.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (!IsListCombo)
                {
                    return null;
                }
                object current = GetMemberValue(_owner, _listComboTarget);
                return Items?.Cast<object>().FirstOrDefault(item => Equals(GetItemValue(item), current));
            }
            set
            {
                if (IsListCombo && value != null)
                {
                    Write(_listComboTarget, GetItemValue(value));
                }
            }
        }

        public void NotifyChange()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
        }

        private object GetItemValue(object item)
        {
            return _listCombo.ItemType.GetProperty(_listCombo.ValueMember).GetValue(item);
        }

        private void Write(MemberInfo target, object value)
        {
            Type targetType = target is PropertyInfo ? ((PropertyInfo)target).PropertyType : ((FieldInfo)target).FieldType;
            object converted;
            try
            {
                converted = Convert.ChangeType(value, targetType, CultureInfo.CurrentCulture);
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
            {
                NotifyChange();
                return;
            }

            DisplayPropertyAttribute display = target.GetCustomAttribute<DisplayPropertyAttribute>();
            if (display?.Range != null)
            {
                double number;
                if (!double.TryParse(Convert.ToString(converted, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out number) || !display.InRange(number))
                {
                    NotifyChange();
                    return;
                }
            }

            if (target is PropertyInfo)
            {
                ((PropertyInfo)target).SetValue(_owner, converted);
            }
            else
            {
                ((FieldInfo)target).SetValue(_owner, converted);
            }
            NotifyChange();
            if (target.GetCustomAttribute<ResettingPropertyAttribute>() != null)
            {
                _regenerate?.Invoke();
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            return (MemberInfo)type.GetProperty(name) ?? type.GetField(name);
        }

        private static bool IsWritable(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            return property == null ? !((FieldInfo)member).IsInitOnly : property.GetSetMethod() != null;
        }

        private static object GetMemberValue(object owner, MemberInfo member)
        {
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(owner) : ((FieldInfo)member).GetValue(owner);
        }
    }
}
