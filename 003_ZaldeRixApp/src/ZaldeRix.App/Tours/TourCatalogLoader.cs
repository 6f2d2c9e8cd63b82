/*
 * Collects every embedded resource of this assembly whose name starts with ResourcePrefix and ends
 * in ".json" (extension matched case-insensitively). It pairs each resource name, minus the
 * prefix, with its UTF-8 text and passes the list together with the bindings to TourCatalog.Load,
 * which builds the catalog.
 */
namespace ZaldeRix.App.Tours
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    using ZaldeRix.Core.Tours;

    public static class TourCatalogLoader
    {
        /// <summary>
        /// Manifest resource names are namespace-qualified. The prefix is cut off, so
        /// "ZaldeRix.App.TourDefinitions.intro.json" is handed on as "intro.json".
        /// </summary>
        public const string ResourcePrefix = "ZaldeRix.App.TourDefinitions.";

        public static TourCatalog LoadEmbedded(ITourBindings bindings)
        {
            var assembly = typeof(TourCatalogLoader).Assembly;
            var texts = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // Sorting is not for equal runtime behavior; it gives catalog-order diagnostics a deterministic order across reflection enumerations.
            foreach (var resourceName in assembly.GetManifestResourceNames()
                                                  .Where(n => n.StartsWith(ResourcePrefix, StringComparison.Ordinal)
                                                      && n.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                                                  .OrderBy(n => n, StringComparer.Ordinal))
            {
                using (var stream = assembly.GetManifestResourceStream(resourceName))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    // Each definition is read completely into memory before parsing, and the
                    // stream is closed before the next resource is opened.
                    texts.Add(new System.Collections.Generic.KeyValuePair<string, string>(resourceName.Substring(ResourcePrefix.Length), reader.ReadToEnd()));
                }
            }

            return TourCatalog.Load(texts, bindings);
        }
    }
}
