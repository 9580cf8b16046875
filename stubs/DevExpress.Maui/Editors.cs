// Stand-in for DevExpress.Maui.Editors: text, password, number, date and combo box editors on MAUI's own.
using System.Collections;
using System.Globalization;

namespace DevExpress.Maui.Editors
{
    public class TextEdit : Entry
    {
        /// <summary>
        /// LabelText is only stored and nothing shows it on screen, unlike DevExpress, which draws
        /// it as the editor's label.
        /// </summary>
        public string LabelText { get; set; }
        public string PlaceholderText { get => Placeholder; set => Placeholder = value; }
        public double TextFontSize { get => FontSize; set => FontSize = value; }
        public TextAlignment TextHorizontalAlignment { get => HorizontalTextAlignment; set => HorizontalTextAlignment = value; }
    }

    public class PasswordEdit : TextEdit
    {
        public PasswordEdit() => IsPassword = true;
    }

    /// <summary>A text box that keeps Value and Text in step; text that is no number leaves Value null.</summary>
    public class NumericEdit : TextEdit
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(decimal?), typeof(NumericEdit), null,
            propertyChanged: (b, o, n) => ((NumericEdit)b).Text = ((decimal?)n)?.ToString(CultureInfo.InvariantCulture) ?? "");

        public NumericEdit() => Keyboard = Keyboard.Numeric;

        public decimal? Value { get => (decimal?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Text))
                Value = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var deger) ? deger : null;
        }
    }

    public class DateEdit : DatePicker
    {
        public string LabelText { get; set; }
        public string PlaceholderText { get; set; }
        public string DisplayFormat { get => Format; set => Format = value; }
        public double TextFontSize { get => FontSize; set => FontSize = value; }
        public TextAlignment TextHorizontalAlignment { get; set; }
        public DateTime DateTime { get => Date ?? DateTime.MinValue; set => Date = value; }
    }

    public enum DropDownShowMode { Default, DropDown, BottomSheet }

    /// <summary>
    /// A choice from ItemsSource. DisplayMember names the property shown, ValueMember the one given as
    /// SelectedValue; a SelectedItem set before the items counts once they arrive.
    /// </summary>
    public class ComboBoxEdit : View
    {
        /// <summary>
        /// The combo box derives from a plain View that draws nothing and opens no drop-down,
        /// unlike DevExpress's editor. A choice happens only by setting SelectedItem or
        /// SelectedIndex in code, and PickerShowMode is ignored.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(ComboBoxEdit));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ComboBoxEdit), null,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((ComboBoxEdit)b).SelectionChanged?.Invoke(b, EventArgs.Empty));

        public string LabelText { get; set; }
        public string PlaceholderText { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public DropDownShowMode PickerShowMode { get; set; }

        public event EventHandler SelectionChanged;

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public int SelectedIndex
        {
            get => ItemsSource == null || SelectedItem == null ? -1 : ItemsSource.IndexOf(SelectedItem);
            set => SelectedItem = ItemsSource != null && value >= 0 && value < ItemsSource.Count ? ItemsSource[value] : null;
        }

        public object SelectedValue => Uye(SelectedItem, ValueMember);

        /// <summary>The text shown for an item.</summary>
        public string DisplayText(object item) => Uye(item, DisplayMember)?.ToString();

        static object Uye(object item, string member) =>
            item == null || string.IsNullOrEmpty(member) ? item : item.GetType().GetProperty(member)?.GetValue(item);
    }
}
