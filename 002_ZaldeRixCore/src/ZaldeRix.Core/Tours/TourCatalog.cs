/*
 * Builds a catalog of tours from named text files. Each file's text goes to TourJsonParser, which
 * shares the catalog's problem list. A tour whose id an earlier file already defined is rejected.
 * Every other tour is bound against the supplied bindings, and only tours that bind to a result
 * are kept. Duplicates and unknown binding names become problem messages instead of exceptions, so
 * after Load a caller can read Problems or call ThrowIfAnyProblem. Find looks up a kept tour by
 * its id.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRix.Core.Tours
{
    public sealed class TourCatalog
    {
        /// <summary>
        /// Filled together with bound, so every kept definition has a bound tour under its Id, in
        /// load order.
        /// </summary>
        private readonly List<TourDefinition> definitions = new List<TourDefinition>();
        private readonly Dictionary<string, BoundTour> bound = new Dictionary<string, BoundTour>();
        private readonly List<string> problems = new List<string>();

        /// <summary>
        /// Private, so instances come only from Load.
        /// </summary>
        private TourCatalog()
        {
        }

        public IReadOnlyList<string> Problems
        {
            get
            {
                return problems;
            }
        }

        public IReadOnlyList<TourDefinition> Definitions
        {
            get
            {
                return definitions;
            }
        }

        /// <summary>
        /// Builds a new list on every read, skipping Hidden definitions and keeping load order.
        /// </summary>
        public IReadOnlyList<TourDefinition> VisibleDefinitions
        {
            get
            {
                return definitions.Where(d => !d.Hidden).ToList();
            }
        }

        /// <summary>
        /// Each key is the file name used in messages and each value is its content. Order matters,
        /// because the first file that defines an id wins.
        /// </summary>
        public static TourCatalog Load(IEnumerable<KeyValuePair<string, string>> files, ITourBindings bindings)
        {
            TourCatalog catalog = new TourCatalog();
            // Holds the first file for each id. It is recorded before binding, so an id whose
            // binding fails still blocks later duplicates.
            Dictionary<string, string> ownerFile = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> file in files)
            {
                foreach (TourDefinition definition in TourJsonParser.Parse(file.Key, file.Value, catalog.problems))
                {
                    string firstFile;
                    if (ownerFile.TryGetValue(definition.Id, out firstFile))
                    {
                        catalog.problems.Add(file.Key + " : " + definition.Id + "=Another tour file already defines this tour (\"" + firstFile + "\"); keeping the first and ignoring this one.");
                        continue;
                    }
                    ownerFile[definition.Id] = file.Key;

                    List<string> unknown = new List<string>();
                    // Bind may return null. Unknown names are reported whether or not binding
                    // succeeded.
                    BoundTour boundTour = TourBinder.Bind(definition, bindings, unknown);
                    foreach (string name in unknown)
                    {
                        catalog.problems.Add(file.Key + " : unknown binding " + name);
                    }
                    if (boundTour != null)
                    {
                        catalog.definitions.Add(definition);
                        catalog.bound[definition.Id] = boundTour;
                    }
                }
            }
            return catalog;
        }

        public BoundTour Find(string id)
        {
            BoundTour found;
            // A null id gives null instead of the exception Dictionary would throw.
            return id != null && bound.TryGetValue(id, out found) ? found : null;
        }

        public void ThrowIfAnyProblem()
        {
            if (problems.Count > 0)
            {
                // ToList hands the exception a copy, so later changes to problems do not affect
                // it.
                throw new TourFormatException(problems.ToList());
            }
        }
    }
}
