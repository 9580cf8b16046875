// Stand-in for DevExpress.Maui (Core, Editors, Controls, CollectionView, DataGrid), which no registry here
// serves. Only the members JalvoNix calls, each built on MAUI's own control so it holds and shows values.
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/maui", "DevExpress.Maui.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/maui", "DevExpress.Maui.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/maui", "DevExpress.Maui.Controls")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/maui", "DevExpress.Maui.CollectionView")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/maui", "DevExpress.Maui.DataGrid")]
// The pages also name the package's assemblies one by one; this one assembly answers for each of them.
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.Core;assembly=DevExpress.Maui.Core", "DevExpress.Maui.Core")]
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.Core;assembly=DevExpress.Maui.Controls", "DevExpress.Maui.Core")]
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.Controls;assembly=DevExpress.Maui.Controls", "DevExpress.Maui.Controls")]
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.Editors;assembly=DevExpress.Maui.Editors", "DevExpress.Maui.Editors")]
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.DataGrid;assembly=DevExpress.Maui.DataGrid", "DevExpress.Maui.DataGrid")]
[assembly: XmlnsDefinition("clr-namespace:DevExpress.Maui.CollectionView;assembly=DevExpress.Maui.CollectionView", "DevExpress.Maui.CollectionView")]

namespace DevExpress.Maui
{
    public static class MauiAppBuilderExtensions
    {
        /// <summary>The stand-in needs no registration: a pass-through.</summary>
        public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder) => builder;
    }
}

namespace DevExpress.Maui.Core
{
    public class DXStackLayout : StackLayout
    {
        public double ItemSpacing { get => Spacing; set => Spacing = value; }
    }

    public enum Dock { Left, Top, Right, Bottom }

    /// <summary>Children stacked in order; the dock side is kept but not used for layout.</summary>
    public class DXDockLayout : StackLayout
    {
        public static readonly BindableProperty DockProperty =
            BindableProperty.CreateAttached("Dock", typeof(Dock), typeof(DXDockLayout), Dock.Left);
    }

    /// <summary>A Button whose Content is its text.</summary>
    public class DXButton : Button
    {
        public object Content { get => Text; set => Text = value?.ToString(); }
        public string Icon { get; set; }
    }

    public class DXSeparator : BoxView
    {
        public StackOrientation Orientation { get; set; }
    }
}
