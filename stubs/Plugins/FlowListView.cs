// Stand-in for DLToolkit's FlowListView package, which no registry here serves: a one-column
// ListView that shows FlowItemsSource through FlowColumnTemplate and hands a tapped row's item
// to FlowItemTapped.
using System;
using System.Collections;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
	public class FlowListView : ListView
	{
		public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

		public FlowListView()
		{
			ItemTapped += (sender, e) => FlowItemTapped?.Invoke(this, e);
		}

		public IList FlowItemsSource
		{
			get { return (IList)ItemsSource; }
			set { ItemsSource = value; }
		}

		public DataTemplate FlowColumnTemplate
		{
			set { ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)value.CreateContent() }); }
		}
	}
}
