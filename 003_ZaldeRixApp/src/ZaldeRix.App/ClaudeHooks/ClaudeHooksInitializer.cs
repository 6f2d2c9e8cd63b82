/*
 * Makes sure the tool's JSON settings file lists the relay executable under each of a fixed set of
 * hook events, keeping whatever entries are already there. NeedsInstall checks a parsed settings
 * object. BuildMergedSettings returns a copy with the missing entries appended. EnsureInstalled
 * reads the file, runs both, and writes the result back only when something was missing. A
 * registration is recognised by comparing each hook's command value with the relay path, ignoring
 * case.
 */
using System;
using System.IO;
using Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.App.ClaudeHooks;

/// <summary>
/// Registers the hook relay executable for every required hook event in the tool's settings file,
/// keeping any hook entries that are already there.
/// </summary>
public sealed class ClaudeHooksInitializer
{
	/// <summary>
	/// These are the events the relay must be registered for, and the merge appends missing entries
	/// in this order.
	/// </summary>
	private static readonly string[] RequiredEvents = new string[]
	{
		StringTable.GetString402(),
		StringTable.GetString143(),
		StringTable.GetString144(),
		StringTable.GetString146(),
		StringTable.GetString147(),
		StringTable.GetString148(),
		StringTable.GetString149(),
		StringTable.GetString145()
	};

	private readonly string _RelayExePath;

	public ClaudeHooksInitializer(string relayExePath)
	{
		_RelayExePath = relayExePath;
	}

	public bool NeedsInstall(JObject settings)
	{
		if (settings == null)
			return true;

		JObject _Hooks = settings[StringTable.GetString399()] as JObject;
		if (_Hooks == null)
			return true;

		return !AllEventsRegistered(_Hooks);
	}

	public JObject BuildMergedSettings(JObject existing)
	{
		// The merge works on a deep clone, so the caller's object stays unchanged. A hooks value
		// that is not an object is replaced, which drops its contents.
		JObject _Merged = existing != null ? (JObject)existing.DeepClone() : new JObject();
		if (!(_Merged[StringTable.GetString399()] is JObject))
			_Merged[StringTable.GetString399()] = new JObject();

		JObject _Hooks = (JObject)_Merged[StringTable.GetString399()];
		foreach (string _EventName in RequiredEvents)
		{
			if (!(_Hooks[_EventName] is JArray))
				_Hooks[_EventName] = new JArray();

			JArray _Entries = (JArray)_Hooks[_EventName];
			// Skipping events that already reference the relay stops repeated merges from adding
			// duplicate entries.
			if (!ContainsRelayCommand(_Entries))
				_Entries.Add(CreateHookEntry(_EventName));
		}

		return _Merged;
	}

	public bool EnsureInstalled(string settingsPath)
	{
		JObject _Existing = null;
		if (File.Exists(settingsPath))
			_Existing = JObject.Parse(File.ReadAllText(settingsPath));

		// When every event already has the relay, this returns false without touching the file. A
		// file that is not valid JSON makes Parse throw to the caller.
		if (!NeedsInstall(_Existing))
			return false;

		JObject _Merged = BuildMergedSettings(_Existing);
		string _Directory = Path.GetDirectoryName(settingsPath);
		// GetDirectoryName gives an empty string for a bare file name, and in that case no folder
		// is created.
		if (!string.IsNullOrEmpty(_Directory) && !Directory.Exists(_Directory))
			Directory.CreateDirectory(_Directory);

		File.WriteAllText(settingsPath, _Merged.ToString(Formatting.Indented));
		return true;
	}

	private bool AllEventsRegistered(JObject p_Hooks)
	{
		foreach (string _EventName in RequiredEvents)
		{
			if (!ContainsRelayCommand(p_Hooks[_EventName] as JArray))
				return false;
		}

		return true;
	}

	private bool ContainsRelayCommand(JArray p_Entries)
	{
		if (p_Entries == null)
			return false;

		foreach (JToken _Entry in p_Entries)
		{
			JArray _EntryHooks = ((JObject)_Entry)[StringTable.GetString399()] as JArray;
			if (_EntryHooks == null)
				continue;

			foreach (JToken _Hook in _EntryHooks)
			{
				// The match ignores case, so a path that differs only in letter case still counts
				// as registered.
				if (string.Equals((string)((JObject)_Hook)[StringTable.GetString400()], _RelayExePath, StringComparison.OrdinalIgnoreCase))
					return true;
			}
		}

		return false;
	}

	private JObject CreateHookEntry(string p_EventName)
	{
		// The entry is written under the same keys that ContainsRelayCommand reads, so an entry
		// added here is found on the next check.
		return new JObject
		{
			[StringTable.GetString399()] = new JArray
			{
				new JObject
				{
					[StringTable.GetString159()] = StringTable.GetString400(),
					[StringTable.GetString400()] = _RelayExePath,
					[StringTable.GetString401()] = new JArray()
				}
			}
		};
	}
}
