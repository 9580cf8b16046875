// Stand-in for DevExpress.Maui.Controls, CollectionView and DataGrid: tabs, popup and lists on MAUI's own.
using System.Collections;
using System.Collections.ObjectModel;

namespace DevExpress.Maui.Controls
{
    public enum HeaderContentPosition { Left, Top, Right, Bottom }

    [Flags]
    public enum HeaderElements { Text = 1, Icon = 2 }

    public class TabItem : ContentView
    {
        public static readonly BindableProperty HeaderWidthProperty = BindableProperty.Create("HeaderWidth", typeof(GridLength), typeof(TabItem), GridLength.Auto);
    }

    /// <summary>A tab: its header text and the view it shows; the header's looks are kept, not drawn.</summary>
    public class TabViewItem : TabItem
    {
        public string HeaderText { get; set; }
        public ImageSource HeaderIcon { get; set; }
        public double HeaderFontSize { get; set; }
        public FontAttributes HeaderFontAttributes { get; set; }
        public Color HeaderTextColor { get; set; }
        public Color HeaderIconColor { get; set; }
        public HeaderContentPosition HeaderIconPosition { get; set; }
        public double HeaderIconSpacing { get; set; }
        public double HeaderMinWidth { get; set; }
        public double HeaderMaxWidth { get; set; }
        public Thickness HeaderPadding { get; set; }
        public HeaderElements HeaderVisibleElements { get; set; }
        public Color SelectedHeaderTextColor { get; set; }
        public Color SelectedHeaderIconColor { get; set; }
        public Color SelectedHeaderBackgroundColor { get; set; }
    }

    /// <summary>Shows the content of the selected tab only.</summary>
    public class TabView : ContentView
    {
        public static readonly BindableProperty SelectedItemIndexProperty = BindableProperty.Create(nameof(SelectedItemIndex), typeof(int), typeof(TabView), 0,
            propertyChanged: (b, o, n) => ((TabView)b).Goster());

        public TabView() => Items.CollectionChanged += (s, e) => Goster();

        public ObservableCollection<TabViewItem> Items { get; } = new();

        public int SelectedItemIndex { get => (int)GetValue(SelectedItemIndexProperty); set => SetValue(SelectedItemIndexProperty, value); }

        void Goster() => Content = SelectedItemIndex >= 0 && SelectedItemIndex < Items.Count ? Items[SelectedItemIndex] : null;
    }

    /// <summary>A popup inside the page: visible while IsOpen.</summary>
    public class DXPopup : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(DXPopup), false,
            propertyChanged: (b, o, n) => ((DXPopup)b).IsVisible = (bool)n);

        public DXPopup() => IsVisible = false;

        /// <summary>
        /// AllowScrim is only stored and nothing dims behind the popup, unlike DevExpress, which
        /// shades the page behind an open popup when it is on.
        /// </summary>
        public bool AllowScrim { get; set; }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

        public void Show() => IsOpen = true;
    }
}

namespace DevExpress.Maui.Controls.Internal
{
    /// <summary>Reads a tab header width such as "*", "Auto" or 120.</summary>
    public class TabItemLengthConverter
    {
        public object ConvertFromInvariantString(string deger) => new Microsoft.Maui.Converters.GridLengthTypeConverter().ConvertFromInvariantString(deger);
    }
}

namespace DevExpress.Maui.CollectionView
{
    /// <summary>A list whose CurrentIndex follows the chosen row; -1 when none is chosen.</summary>
    public class DXCollectionView : Microsoft.Maui.Controls.CollectionView
    {
        public static readonly BindableProperty CurrentIndexProperty = BindableProperty.Create(nameof(CurrentIndex), typeof(int), typeof(DXCollectionView), -1);

        public int CurrentIndex { get => (int)GetValue(CurrentIndexProperty); set => SetValue(CurrentIndexProperty, value); }

        public object GetItem(int index) => ItemsSource?.Cast<object>().ElementAtOrDefault(index);

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(SelectedItem))
                CurrentIndex = ItemsSource?.Cast<object>().ToList().IndexOf(SelectedItem) ?? -1;
        }
    }
}

namespace DevExpress.Maui.DataGrid
{
    public class DataGridGestureEventArgs : EventArgs
    {
        public DataGridGestureEventArgs(object item) => Item = item;
        public object Item { get; }
    }

    public class TextColumn : BindableObject
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public double Width { get; set; }
        public TextAlignment HorizontalContentAlignment { get; set; }
    }

    /// <summary>Rows of ItemsSource shown by its Columns; a confirmed tap selects the row and raises TapConfirmed.</summary>
    [ContentProperty(nameof(Columns))]
    public class DataGridView : Microsoft.Maui.Controls.CollectionView
    {
        /// <summary>
        /// Columns are only stored, and rows are drawn by the inherited CollectionView and its
        /// ItemTemplate. Captions and widths therefore have no effect here, unlike the DevExpress
        /// grid, which lays rows out by their columns.
        /// </summary>
        public IList<TextColumn> Columns { get; } = new List<TextColumn>();

        public event EventHandler<DataGridGestureEventArgs> TapConfirmed;

        public void ConfirmTap(object item)
        {
            SelectedItem = item;
            TapConfirmed?.Invoke(this, new DataGridGestureEventArgs(item));
        }
    }
}
