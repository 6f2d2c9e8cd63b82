/*
 * Runs the startup checks in a fixed order and reports the first failure as a StartupCheckResult
 * carrying a localized message. Most checks turn their own exceptions into a failure result, so
 * RunAll mostly returns rather than throws. The relay check copies embedded binaries into a
 * per-user local app data folder. The hook check registers that same path in a settings file under
 * the user profile, so the two path constructions must stay identical.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZaldeRix.App.ClaudeHooks;
using ZaldeRix.App.Forms.Startup;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using Localization;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.App.Startup;

/// <summary>
/// Runs the startup prerequisites in order and stops at the first failure: database, hook relay
/// deployment, presence of the command-line tool, and hook registration in its settings file.
/// </summary>
public sealed class StartupSelfCheck
{
	private const string Lcl_ClaudeCodeUrl = "https://claude.com/product/claude-code";
	private const string Lcl_RelayExeResource = "ZaldeRix.App.HookRelayPayload.ZaldeRix.HookRelay.exe";
	private const string Lcl_RelayDllResource = "ZaldeRix.App.HookRelayPayload.Newtonsoft.Json.dll";

	public StartupSelfCheck()
	{
	}

	/// <summary>
	/// The order matters: the relay files must be deployed before hooks that point at them are
	/// registered. Any failure stops the remaining checks.
	/// </summary>
	public StartupCheckResult RunAll()
	{
		StartupCheckResult _Database = CheckDatabase();
		if (!_Database.Succeeded)
			return _Database;

		StartupCheckResult _Relay = CheckHookRelayDeployment();
		if (!_Relay.Succeeded)
			return _Relay;

		StartupCheckResult _Cli = CheckClaudeCliInstalled();
		if (!_Cli.Succeeded)
			return _Cli;

		StartupCheckResult _Hooks = CheckHooksRegistered();
		if (!_Hooks.Succeeded)
			return _Hooks;

		return StartupCheckResult.Ok();
	}

	public StartupCheckResult CheckDatabase()
	{
		try
		{
			SqliteConnectionFactory _Factory = SqliteConnectionFactory.CreateDefault();
			new DatabaseInitializer(_Factory).Initialize();
			MigrateCustomIcons(_Factory);
			return StartupCheckResult.Ok();
		}
		catch (Exception _Exception)
		{
			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString370(), StringTable.GetString371(), new object[] { _Exception.Message }));
		}
	}

	/// <summary>
	/// Moves custom project icons into the icon store. A failure here does not block startup.
	/// </summary>
	private static void MigrateCustomIcons(SqliteConnectionFactory p_Factory)
	{
		// Every exception is swallowed here, so a problem migrating icons never turns into a
		// database failure.
		try
		{
			GroupRepository _Groups = new GroupRepository(p_Factory);
			ProjectRepository _Projects = new ProjectRepository(p_Factory);
			new ProjectManagerService((IGroupRepository)_Groups, (IProjectRepository)_Projects, (INoteRepository)null, (IPromptHistoryRepository)null, (ITerminalSessionRepository)null, (IScheduledPromptRepository)null).MigrateCustomIconsToStore();
		}
		catch (Exception)
		{
		}
	}

	public StartupCheckResult CheckHookRelayDeployment()
	{
		try
		{
			byte[] _BundledExe = ReadEmbeddedResource(StringTable.GetString372());
			byte[] _BundledDll = ReadEmbeddedResource(StringTable.GetString373());
			// The relay is deployed under LocalApplicationData, and CheckHooksRegistered rebuilds
			// this same path to find the executable.
			string _TargetDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.GetString6(), StringTable.GetString374());
			string _ExePath = Path.Combine(_TargetDir, StringTable.GetString375());
			string _DllPath = Path.Combine(_TargetDir, StringTable.GetString376());
			byte[] _DeployedExe = File.Exists(_ExePath) ? File.ReadAllBytes(_ExePath) : null;
			byte[] _DeployedDll = File.Exists(_DllPath) ? File.ReadAllBytes(_DllPath) : null;

			// If either file is missing or differs, both files are written so the pair stays
			// matched. The || skips hashing the DLL when the executable already needs an update.
			if (HookRelayDeployment.NeedsUpdate(_BundledExe, _DeployedExe) || HookRelayDeployment.NeedsUpdate(_BundledDll, _DeployedDll))
			{
				if (!Directory.Exists(_TargetDir))
					Directory.CreateDirectory(_TargetDir);

				File.WriteAllBytes(_ExePath, _BundledExe);
				File.WriteAllBytes(_DllPath, _BundledDll);
			}

			return StartupCheckResult.Ok();
		}
		catch (Exception _Exception)
		{
			// Errors from missing embedded resources, folder creation and file writes all end up
			// here.
			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString377(), StringTable.GetString378(), new object[] { _Exception.Message }));
		}
	}

	public StartupCheckResult CheckClaudeCliInstalled()
	{
		try
		{
			ProcessStartInfo _StartInfo = new ProcessStartInfo(StringTable.GetString379(), StringTable.GetString380());
			_StartInfo.UseShellExecute = false;
			_StartInfo.RedirectStandardOutput = true;
			_StartInfo.RedirectStandardError = true;
			_StartInfo.CreateNoWindow = true;

			using (Process _Process = Process.Start(_StartInfo))
			{
				// This waits at most 5000 ms. Neither the wait result nor the exit code is
				// checked, so a successful launch alone counts as installed.
				_Process.WaitForExit(5000);
			}

			return StartupCheckResult.Ok();
		}
		catch (Win32Exception)
		{
			// This is reached when Process.Start cannot launch the executable, typically because
			// it is not found. Only this exception type is handled here.
			DialogResult _Answer;
			using (ClaudeCliMissingDialog _Dialog = new ClaudeCliMissingDialog())
			{
				_Answer = _Dialog.ShowDialog();
			}

			// Answering Yes opens a localized address through the shell, and any failure to open
			// it is ignored. The check fails whatever the answer.
			if (_Answer == DialogResult.Yes)
			{
				try
				{
					Process.Start(new ProcessStartInfo(Localizer2.Format(StringTable.GetString381(), StringTable.GetString382(), Array.Empty<object>())) { UseShellExecute = true });
				}
				catch
				{
				}
			}

			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString383(), StringTable.GetString384(), Array.Empty<object>()));
		}
	}

	public StartupCheckResult CheckHooksRegistered()
	{
		// This relay path must match the one written by CheckHookRelayDeployment, because it is
		// the command registered in the settings.
		string _RelayExePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.GetString6(), StringTable.GetString374(), StringTable.GetString375());
		string _SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringTable.GetString385(), StringTable.GetString386());
		ClaudeHooksInitializer _Initializer = new ClaudeHooksInitializer(_RelayExePath);

		JObject _Settings = null;
		try
		{
			// A missing file leaves the settings null, which NeedsInstall treats as needing an
			// install. An unreadable file or invalid JSON fails the check before the user is
			// prompted.
			if (File.Exists(_SettingsPath))
				_Settings = JObject.Parse(File.ReadAllText(_SettingsPath));
		}
		catch (Exception _Exception)
		{
			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString387(), StringTable.GetString388(), new object[] { _SettingsPath, _Exception.Message }));
		}

		if (!_Initializer.NeedsInstall(_Settings))
			return StartupCheckResult.Ok();

		// The settings file is changed only after the user answers Yes. Any other answer fails the
		// check and stops startup.
		if (MessageBox.Show(Localizer2.Format(StringTable.GetString389(), StringTable.GetString390(), new object[] { _SettingsPath }), Localizer2.Format(StringTable.GetString391(), StringTable.GetString392(), Array.Empty<object>()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString393(), StringTable.GetString394(), new object[] { _SettingsPath }));

		try
		{
			// EnsureInstalled rereads the file itself. Its return value is ignored because either
			// outcome means the hooks are now present.
			_Initializer.EnsureInstalled(_SettingsPath);
			return StartupCheckResult.Ok();
		}
		catch (Exception _Exception)
		{
			return StartupCheckResult.Fail(Localizer2.Format(StringTable.GetString395(), StringTable.GetString396(), new object[] { _SettingsPath, _Exception.Message }));
		}
	}

	private static byte[] ReadEmbeddedResource(string p_ResourceName)
	{
		using (Stream _Stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(p_ResourceName))
		{
			// GetManifestResourceStream returns null for an unknown name. Throwing here turns that
			// into a failure result in CheckHookRelayDeployment.
			if (_Stream == null)
				throw new InvalidOperationException(StringTable.GetString397() + p_ResourceName + StringTable.GetString398());

			using (MemoryStream _Buffer = new MemoryStream())
			{
				_Stream.CopyTo(_Buffer);
				return _Buffer.ToArray();
			}
		}
	}
}
