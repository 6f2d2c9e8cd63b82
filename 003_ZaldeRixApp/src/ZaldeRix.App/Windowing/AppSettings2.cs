/*
 * Exposes a single process-wide ApplicationSettingsBase object through Instance().
 */
namespace ZaldeRix.App.Windowing
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
	internal sealed class AppSettings2 : global::System.Configuration.ApplicationSettingsBase
	{
		public static AppSettings2 Instance()
		{
			return defaultInstance;
		}

		public AppSettings2()
		{
		}

		/// <summary>
		/// Built once in the static initializer and wrapped by
		/// ApplicationSettingsBase.Synchronized, so Instance returns that wrapper rather than a
		/// newly constructed object.
		/// </summary>
		private static AppSettings2 defaultInstance = ((AppSettings2)(global::System.Configuration.ApplicationSettingsBase.Synchronized((global::System.Configuration.ApplicationSettingsBase)new AppSettings2())));
	}
}
