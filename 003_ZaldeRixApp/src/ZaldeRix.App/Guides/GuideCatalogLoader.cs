/*
 * Reads guide definitions and step images from resources embedded in this assembly. LoadEmbedded
 * collects every JSON resource under the definitions prefix, sorted by name, and passes name and
 * text pairs to GuideCatalog.Load with the tour ids. LoadImage tries the names from
 * ImageCandidates in order and returns the first image found, or null if none exists.
 */
using ZaldeRix.Core.Guides;
using ZaldeRix.App.Windowing;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;

namespace ZaldeRix.App.Guides
{
    /// <summary>
    /// Loads the embedded GuideDefinitions/*.json resources into a catalog.
    /// </summary>
    public static class GuideCatalogLoader
    {
        public const string ResourcePrefix = "ZaldeRix.App.GuideDefinitions.";
        public const string ImagePrefix = "ZaldeRix.App.GuideImages.";

        public static GuideCatalog LoadEmbedded(IEnumerable<string> tourIds)
        {
            var assembly = typeof(GuideCatalogLoader).Assembly;
            var definitions = new List<KeyValuePair<string, string>>();
            // Ordinal sorting gives a fixed order of definitions regardless of how the runtime
            // lists resources.
            foreach (string resName in assembly.GetManifestResourceNames()
                .Where(n => n.StartsWith(ResourcePrefix, StringComparison.Ordinal) && n.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                .OrderBy(n => n, StringComparer.Ordinal))
            {
                // The key is the resource name minus the prefix; for example,
                // "ZaldeRix.App.GuideDefinitions.intro.json" becomes "intro.json".
                using (Stream s = assembly.GetManifestResourceStream(resName))
                using (var reader = new StreamReader(s, Encoding.UTF8))
                    definitions.Add(new KeyValuePair<string, string>(resName.Substring(ResourcePrefix.Length), reader.ReadToEnd()));
            }
            return GuideCatalog.Load(definitions, tourIds);
        }

        /// <summary>Loads bundled step art, preferring a variant for the active app language.</summary>
        public static Image LoadImage(string fileName)
        {
            foreach (string candidate in ImageCandidates(fileName, Localizer2.ActiveLanguage()))
            {
                using (Stream s = typeof(GuideCatalogLoader).Assembly.GetManifestResourceStream(ImagePrefix + candidate))
                {
                    if (s == null) continue;
                    // A GDI+ bitmap read from a stream needs that stream for its lifetime, so a
                    // copy is returned and the stream and temporary bitmap are disposed.
                    using (var bitmap = new Bitmap(s)) return new Bitmap(bitmap);
                }
            }
            return null;
        }

        /// <summary>
        /// For "step.png" and "en" this yields "step.en.png", then "step.png"; any other language
        /// yields only "step.png".
        /// </summary>
        public static IEnumerable<string> ImageCandidates(string fileName, string language)
        {
            if (string.IsNullOrEmpty(fileName)) yield break;
            if (string.Equals(language, "en", StringComparison.OrdinalIgnoreCase))
            {
                int dot = fileName.LastIndexOf('.');
                // A dot at index 0, as in ".png", or no dot at all produces no language variant.
                if (dot > 0) yield return fileName.Substring(0, dot) + ".en" + fileName.Substring(dot);
            }
            yield return fileName;
        }
    }
}
