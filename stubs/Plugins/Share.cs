// Stand-in for the Plugin.Share package, which no registry here serves: the phone's share sheet,
// which prints the message it is handed.
using System;
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
	public class ShareMessage
	{
		public string Title { get; set; }
		public string Text { get; set; }
		public string Url { get; set; }
	}
}

namespace Plugin.Share
{
	public static class CrossShare
	{
		public static ShareSheet Current { get; } = new ShareSheet();
	}

	public class ShareSheet
	{
		public Task<bool> Share(Abstractions.ShareMessage message)
		{
			Console.WriteLine("Share: " + message.Title + "\n" + message.Text + message.Url);
			return Task.FromResult(true);
		}
	}
}
