using System.Globalization;
using System.Threading;
using Localization;

namespace ZaldeRix.App.Windowing;

/// <summary>
/// Pins the UI culture for the process and replaces the three DevExpress localizers with adapters that
/// give the translation dictionary first refusal before falling back to the library's own strings.
/// </summary>
internal static class CultureSetup
{
	/// <summary>
	/// Pins the thread UI culture to the active language (falling back to the default language when the
	/// name is empty or unknown) and replaces the three DevExpress localizers.
	/// </summary>
	public static void ApplyCulture(string activeLanguage)
	{
		CultureInfo _Culture;
		try
		{
			// A null or blank name takes the same default as an unknown one, and Trim lets a
			// padded name such as " de " still resolve.
			_Culture = CultureInfo.GetCultureInfo(string.IsNullOrWhiteSpace(activeLanguage) ? StringTable.GetString350() : activeLanguage.Trim());
		}
		catch (CultureNotFoundException)
		{
			// If the default name cannot be resolved either, this throws out of ApplyCulture;
			// Program.InitializeLocalization catches and logs it.
			_Culture = CultureInfo.GetCultureInfo(StringTable.GetString350());
		}

		// The default covers threads started later. The current thread is set directly as well.
		CultureInfo.DefaultThreadCurrentUICulture = _Culture;
		Thread.CurrentThread.CurrentUICulture = _Culture;

		// Each adapter gives the dictionary first refusal and only falls through to the library's own
		// localizer otherwise.
		DevExpress.XtraEditors.Controls.Localizer.Active = new EditorLocalizerAdapter(DevExpress.XtraEditors.Controls.Localizer.Active);
		// Each adapter wraps whichever localizer is Active at this moment. A second call to
		// ApplyCulture would wrap the adapters again, so lookups would pass through the dictionary
		// twice before reaching the library.
		DevExpress.XtraGrid.Localization.GridLocalizer.Active = new GridLocalizerAdapter(DevExpress.XtraGrid.Localization.GridLocalizer.Active);
		DevExpress.XtraBars.Localization.BarLocalizer.Active = new BarLocalizerAdapter(DevExpress.XtraBars.Localization.BarLocalizer.Active);
	}

	#region "DevExpress localizer wrappers"

	/// <summary>
	/// Editors library strings. The original localizer answers any key the dictionary does not carry.
	/// </summary>
	private sealed class EditorLocalizerAdapter : DevExpress.XtraEditors.Controls.Localizer
	{
		/// <summary>
		/// This is the localizer that was active before the adapter, and it answers every key the
		/// dictionary lacks.
		/// </summary>
		private readonly DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraEditors.Controls.StringId> _FallbackLocalizer;

		public EditorLocalizerAdapter(DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraEditors.Controls.StringId> fallbackLocalizer)
		{
			_FallbackLocalizer = fallbackLocalizer;
		}

		public override string GetLocalizedString(DevExpress.XtraEditors.Controls.StringId id)
		{
			// The key is a per-library prefix followed by the StringId member name, so identical
			// member names in the three enums never share a key. Renaming a member changes its
			// key.
			string _Value = Localizer2.GetText(StringTable.GetString498() + id.ToString());
			// Only null falls through. An empty translation is shown as empty text.
			return (_Value != null) ? _Value : _FallbackLocalizer.GetLocalizedString(id);
		}
	}

	/// <summary>
	/// Grid library strings. The original localizer answers any key the dictionary does not carry.
	/// </summary>
	private sealed class GridLocalizerAdapter : DevExpress.XtraGrid.Localization.GridLocalizer
	{
		private readonly DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraGrid.Localization.GridStringId> _FallbackLocalizer;

		public GridLocalizerAdapter(DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraGrid.Localization.GridStringId> fallbackLocalizer)
		{
			_FallbackLocalizer = fallbackLocalizer;
		}

		public override string GetLocalizedString(DevExpress.XtraGrid.Localization.GridStringId id)
		{
			string _Value = Localizer2.GetText(StringTable.GetString499() + id.ToString());
			return (_Value != null) ? _Value : _FallbackLocalizer.GetLocalizedString(id);
		}
	}

	/// <summary>
	/// Bars library strings. The original localizer answers any key the dictionary does not carry.
	/// </summary>
	private sealed class BarLocalizerAdapter : DevExpress.XtraBars.Localization.BarLocalizer
	{
		private readonly DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraBars.Localization.BarString> _FallbackLocalizer;

		public BarLocalizerAdapter(DevExpress.Utils.Localization.XtraLocalizer<DevExpress.XtraBars.Localization.BarString> fallbackLocalizer)
		{
			_FallbackLocalizer = fallbackLocalizer;
		}

		public override string GetLocalizedString(DevExpress.XtraBars.Localization.BarString id)
		{
			string _Value = Localizer2.GetText(StringTable.GetString500() + id.ToString());
			return (_Value != null) ? _Value : _FallbackLocalizer.GetLocalizedString(id);
		}
	}

	#endregion
}
