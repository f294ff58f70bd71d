/*
 * XAML markup extension that turns its Source string into an embedded-resource image, or null when
 * Source is null.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GoogleHomeActions
{
	[ContentProperty ("Source")]
	public class ImageResourceExtension : IMarkupExtension
	{
		public string Source { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Source == null)
			{
				return null;
			}

			return ImageSource.FromResource(Source);
		}
	}
}
