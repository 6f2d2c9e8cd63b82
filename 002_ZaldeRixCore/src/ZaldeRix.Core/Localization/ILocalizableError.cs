/*
 * Describes an error through a code, an English format string and its format arguments.
 */
using System.Collections.Generic;

namespace ZaldeRix.Core.Localization
{
    public interface ILocalizableError
    {
        string Code { get; }
        string EnglishFormat { get; }
        IReadOnlyList<object> Args { get; }
    }
}
