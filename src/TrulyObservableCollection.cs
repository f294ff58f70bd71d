/*
 * Observable collection that also reports changes inside its items. It subscribes to
 * PropertyChanged on items given to the constructor or added later, and unsubscribes from removed
 * or cleared ones. Any item property change raises a Reset collection change, so bound lists
 * refresh fully, then forwards the original event through ItemPropertyChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GoogleHomeActions
{
	public class TrulyObservableCollection<T>
	: ObservableCollection<T> where T : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler ItemPropertyChanged;

		public TrulyObservableCollection()
			: base()
		{
			CollectionChanged += TrulyObservableCollection_CollectionChanged;
		}

		/// <summary>
		/// Starts with the given items, each subscribed like an added one.
		/// </summary>
		public TrulyObservableCollection(List<T> list)
			: base(list)
		{
			foreach (T item in this)
			{
				item.PropertyChanged += item_PropertyChanged;
			}
			CollectionChanged += TrulyObservableCollection_CollectionChanged;
		}

		/// <summary>
		/// A replace carries both new and old items, so the incoming item is subscribed and the
		/// outgoing one released.
		/// </summary>
		private void TrulyObservableCollection_CollectionChanged(object sender,
			NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (INotifyPropertyChanged item in e.NewItems)
				{
					item.PropertyChanged += item_PropertyChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (INotifyPropertyChanged item in e.OldItems)
				{
					item.PropertyChanged -= item_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Clear raises a Reset without OldItems, so the items are unsubscribed here first.
		/// </summary>
		protected override void ClearItems()
		{
			foreach (T item in this)
			{
				item.PropertyChanged -= item_PropertyChanged;
			}
			base.ClearItems();
		}

		private void item_PropertyChanged(object sender, 
			PropertyChangedEventArgs e)
		{
			// Reset carries no index, so listeners reread the whole collection.
			var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
			OnCollectionChanged(args);

			if (this.ItemPropertyChanged != null)
			{
				this.ItemPropertyChanged(sender, e);
			}
		}
	}
}
