// Stand-in for Syncfusion's SfListView (Syncfusion.SfListView.XForms), which no registry serves: only
// the members that RennoRix's XAML uses. A StackLayout whose children are one view per item, made from
// ItemTemplate (a DataTemplateSelector picks per item) with the item as BindingContext; tapping an item
// selects it unless SelectionMode is None. The items are rebuilt when ItemsSource, ItemTemplate or the
// collection change.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode
    {
        Height,
        DynamicHeight
    }

    public enum SelectionMode
    {
        None,
        Single
    }

    public class SfListView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
            propertyChanged: (u_Bindable, u_Old, u_New) => ((SfListView)u_Bindable).OnItemsSourceChanged(u_Old as INotifyCollectionChanged, u_New as INotifyCollectionChanged));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView),
            propertyChanged: (u_Bindable, u_Old, u_New) => ((SfListView)u_Bindable).Build());

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// AutoFitMode is only stored here and selection paints nothing, unlike Syncfusion's
        /// SfListView, which sizes item rows by AutoFitMode and colours the selected item with
        /// SelectionBackgroundColor.
        /// </summary>
        public AutoFitMode AutoFitMode { get; set; }

        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;

        public Color SelectionBackgroundColor { get; set; }

        /// <summary>
        /// The margin around each item's view.
        /// </summary>
        public Thickness ItemSpacing { get; set; }

        private void OnItemsSourceChanged(INotifyCollectionChanged u_Old, INotifyCollectionChanged u_New)
        {
            if (u_Old != null)
                u_Old.CollectionChanged -= OnCollectionChanged;
            if (u_New != null)
                u_New.CollectionChanged += OnCollectionChanged;
            Build();
        }

        private void OnCollectionChanged(object u_Sender, NotifyCollectionChangedEventArgs u_Args) => Build();

        /// <summary>
        /// Every change rebuilds all the item views at once, whereas Syncfusion's list creates and
        /// reuses views only for the items in view.
        /// </summary>
        private void Build()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (object rlc_Item in ItemsSource)
            {
                DataTemplate rlc_Template = ItemTemplate is DataTemplateSelector rlc_Selector ? rlc_Selector.SelectTemplate(rlc_Item, this) : ItemTemplate;
                object rlc_Content = rlc_Template.CreateContent();
                View rlc_View = rlc_Content is ViewCell rlc_Cell ? rlc_Cell.View : (View)rlc_Content;
                rlc_View.BindingContext = rlc_Item;
                rlc_View.Margin = ItemSpacing;
                rlc_View.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Select(rlc_Item)) });
                Children.Add(rlc_View);
            }
        }

        private void Select(object u_Item)
        {
            if (SelectionMode != SelectionMode.None)
                SelectedItem = u_Item;
        }
    }
}
