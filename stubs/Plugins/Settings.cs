// Stand-in for the Plugin.Settings package, which no registry here serves: the phone's app
// settings, kept as JSON in settings.json beside the program so that they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
	public interface ISettings
	{
		string GetValueOrDefault(string key, string defaultValue);
		bool GetValueOrDefault(string key, bool defaultValue);
		bool AddOrUpdateValue(string key, string value);
		bool AddOrUpdateValue(string key, bool value);
		void Clear();
	}
}

namespace Plugin.Settings
{
	public static class CrossSettings
	{
		public static ISettings Current { get; } = new FileSettings();
	}

	class FileSettings : ISettings
	{
		readonly string path = Path.Combine(AppContext.BaseDirectory, "settings.json");

		/// <summary>
		/// Each call rereads the whole file and each write rewrites all of it, whereas the real
		/// plugin uses the phone's own preference store.
		/// </summary>
		Dictionary<string, string> Load()
		{
			if (!File.Exists(path))
				return new Dictionary<string, string>();
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
		}

		public string GetValueOrDefault(string key, string defaultValue)
		{
			return Load().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public bool GetValueOrDefault(string key, bool defaultValue)
		{
			return bool.Parse(GetValueOrDefault(key, defaultValue.ToString()));
		}

		public bool AddOrUpdateValue(string key, string value)
		{
			var values = Load();
			values[key] = value;
			File.WriteAllText(path, JsonConvert.SerializeObject(values));
			return true;
		}

		public bool AddOrUpdateValue(string key, bool value)
		{
			return AddOrUpdateValue(key, value.ToString());
		}

		public void Clear()
		{
			File.Delete(path);
		}
	}
}
