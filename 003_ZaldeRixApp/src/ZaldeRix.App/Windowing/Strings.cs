/*
 * Holds the process-wide translation state and the loader that produces it. Load reads this
 * assembly's file version, CatalogLoader.Load builds a LanguageCatalog from the embedded language
 * table and a copy kept on disk, and Initialize stores that catalog and a language code in static
 * fields. Every lookup, translation, error description and enum text then goes through Lookup
 * against that catalog and language. When a key is missing, it uses a caller-supplied fallback or
 * a built-in one.
 */
using Localization;
using ZaldeRix.Core.Localization;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZaldeRix.App.Windowing
{
internal static class Localizer2
{
 /// <summary>
 /// Starts as LanguageCatalog.Empty so Lookup has a catalog to query before Initialize runs.
 /// </summary>
 private static LanguageCatalog catalog = LanguageCatalog.Empty;


 private static string languageCode = StringTable.GetString350();

 public static string CurrentLanguage
 {
  get { return languageCode; }
  private set { languageCode = value; }
 }

 /// <summary>
 /// A null catalog becomes Empty, a blank language falls back to the default code, and a supplied
 /// code is trimmed.
 /// </summary>
 public static void Initialize(LanguageCatalog newCatalog, string language)
 {
  catalog = newCatalog ?? LanguageCatalog.Empty;
  CurrentLanguage = string.IsNullOrWhiteSpace(language) ? StringTable.GetString350() : language.Trim();
 }


 /// <summary>
 /// A null result means the key is missing for the current language; callers substitute their
 /// fallback.
 /// </summary>
 public static string Lookup(string key)
 {
  return catalog.TryGet(key, CurrentLanguage);
 }


 /// <summary>
 /// With no args the text is returned unformatted, so literal braces survive. With args, a
 /// translation whose placeholders do not fit the args is replaced by formatting the fallback text
 /// instead.
 /// </summary>
 public static string Translate(string key, string fallback, params object[] args)
 {
  string text;
  text = Lookup(key) ?? fallback;
  if (args == null || args.Length == 0)
  {
   return text;
  }
  try
  {
   return string.Format(text, args);
  }
  catch (FormatException)
  {
   return string.Format(fallback, args);
  }
 }


 /// <summary>
 /// Exceptions implementing ILocalizableError are shown by translating their Code, with their
 /// English format as the fallback and their Args as the values; any other exception yields its
 /// Message.
 /// </summary>
 public static string DescribeError(Exception exception)
 {
  ILocalizableError error;
  error = exception as ILocalizableError;
  if (error == null)
  {
   return exception.Message;
  }

  object[] values;
  values = new object[error.Args.Count];
  for (int index = 0; index < values.Length; index++)
  {
   values[index] = error.Args[index];
  }
  return Translate(error.Code, error.EnglishFormat, values);
 }


 /// <summary>
 /// The key is a prefix, the enum type name, a separator and the value name, so
 /// TourSpotlightMode.Simulated looks up prefix + TourSpotlightMode + separator + Simulated; a
 /// missing key yields the value's own name.
 /// </summary>
 public static string EnumText<T>(T value) where T : struct
 {
  string prefix, typeName, separator;
  prefix = StringTable.GetString351();
  typeName = typeof(T).Name;
  separator = StringTable.GetString187();
  T copy;
  copy = value;
  return Lookup(prefix + typeName + separator + copy.ToString()) ?? value.ToString();
 }

 // The names under which the screens call the members above.
 public static string Get(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string A(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string T(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string Tr(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string S(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string R(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string GetString(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string FormatString(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string Format(string key, string fallback, params object[] args) => Translate(key, fallback, args);
 public static string GetText(string key, string fallback) => Translate(key, fallback);
 /// <summary>
 /// This one-argument form returns the raw lookup, which can be null, instead of a fallback.
 /// </summary>
 public static string GetText(string key) => Lookup(key);
 public static string A(Exception exception) => DescribeError(exception);
 public static string T(Exception exception) => DescribeError(exception);
 public static string A<TEnum>(TEnum value) where TEnum : struct => EnumText(value);
 public static string Get<TEnum>(TEnum value) where TEnum : struct => EnumText(value);
 public static string GetEnumText<TEnum>(TEnum value) where TEnum : struct => EnumText(value);
 public static string TranslateEnum<TEnum>(TEnum value) where TEnum : struct => EnumText(value);
 public static string Name<TEnum>(TEnum value) where TEnum : struct => EnumText(value);
 public static string ActiveLanguage() => CurrentLanguage;
 public static string GetCurrentLanguageCode() => CurrentLanguage;

 /// <summary>
 /// The file version of this assembly, read from its location on disk, becomes part of the catalog
 /// stamp.
 /// </summary>
 public static void Load(string folder, string language)
 {
  Initialize(CatalogLoader.Load(folder, FileVersionInfo.GetVersionInfo(typeof(Localizer2).Assembly.Location).FileVersion), language);
 }
}

/// <summary>
/// Keeps a stamped copy of the embedded language table in the given directory and parses whichever
/// copy the policy chooses.
/// </summary>
internal static class CatalogLoader
{
 private const string EmbeddedCatalogName = "ZaldeRix.App.Languages.csv";
 private const string CatalogFileName = "Languages.csv";


 /// <summary>
 /// The stamp combines the app version with a fingerprint of the embedded text, so a new build or a
 /// changed table yields a new stamp. LanguageFilePolicy.Decide compares the existing file (null if
 /// absent or unreadable) with that stamp; any result other than Keep rewrites the file. force is
 /// fixed at false here.
 /// </summary>
 public static LanguageCatalog Load(string directory, string version)
 {
  string embedded;
  embedded = ReadEmbeddedCatalog();
  if (embedded == null)
  {
   return LanguageCatalog.Empty;
  }

  string stamp, stamped, path, existing;
  stamp = version + StringTable.GetString352() + Fingerprint(embedded);
  stamped = LanguageFilePolicy.AddVersionStamp(embedded, stamp);
  path = Path.Combine(directory, StringTable.GetString353());
  existing = ReadFile(path);
  bool force;
  force = false;
  string text;
  if (LanguageFilePolicy.Decide(existing, stamp, force) == LanguageFileAction.Keep)
  {
   text = existing;
  }
  else
  {
   WriteFile(path, stamped);
   text = stamped;
  }

  LanguageCatalog result;
  string error;
  // If the chosen text does not parse, the freshly stamped embedded text is tried; if that also
  // fails, the result is Empty.
  if (LanguageCatalog.TryParse(text, out result, out error))
  {
   return result;
  }
  if (!LanguageCatalog.TryParse(stamped, out result, out error))
  {
   return LanguageCatalog.Empty;
  }
  return result;
 }

 /// <summary>
 /// Hashes the UTF-8 bytes after one string-table replacement and formats only the first 6 of the
 /// 32 hash bytes.
 /// </summary>
 private static string Fingerprint(string content)
 {
  using (SHA256 sha = SHA256.Create())
  {
   byte[] hash;
   hash = sha.ComputeHash(Encoding.UTF8.GetBytes(content.Replace(StringTable.GetString181(), StringTable.GetString182())));
   StringBuilder builder;
   builder = new StringBuilder();
   for (int index = 0; index < 6; index++)
   {
    builder.Append(hash[index].ToString(StringTable.GetString354()));
   }
   return builder.ToString();
  }
 }

 /// <summary>
 /// Returns null when the resource is missing or cannot be read, which makes Load return Empty.
 /// </summary>
 private static string ReadEmbeddedCatalog()
 {
  try
  {
   using (Stream stream = typeof(CatalogLoader).Assembly.GetManifestResourceStream(StringTable.GetString355()))
   {
    if (stream == null)
    {
     return null;
    }
    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
    {
     return reader.ReadToEnd();
    }
   }
  }
  catch (Exception)
  {
   return null;
  }
 }

 private static string ReadFile(string path)
 {
  try
  {
   return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
  }
  catch (Exception)
  {
   return null;
  }
 }

 /// <summary>
 /// Writes with a UTF-8 byte order mark; write failures are ignored, and Load keeps using the
 /// stamped text in memory.
 /// </summary>
 private static void WriteFile(string path, string content)
 {
  try
  {
   File.WriteAllText(path, content, new UTF8Encoding(true));
  }
  catch (Exception)
  {
  }
 }
}

}
