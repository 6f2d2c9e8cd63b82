/*
 * Throws as an InvalidOperationException with English Message text built at construction, and
 * keeps the code, the unformatted English format and its arguments beside it for later reading.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Localization
{
    /// <summary>
    /// InvalidOperationException that carries a stable Code/EnglishFormat/Args contract
    /// alongside the English Message.
    /// </summary>
    public sealed class LocalizableInvalidOperationException : InvalidOperationException, ILocalizableError
    {
        private readonly string code;

        private readonly string englishFormat;

        private readonly IReadOnlyList<object> args;

        /// <summary>
        /// No args leaves the format unformatted as Message; with args, string.Format is applied,
        /// so "{0} failed" with "Save" becomes "Save failed".
        /// </summary>
        public LocalizableInvalidOperationException(string code, string englishFormat, params object[] args) : base(args == null || args.Length == 0 ? englishFormat : string.Format(englishFormat, args))
        {
            this.code = code;
            this.englishFormat = englishFormat;
            // Null args become an empty array, keeping Args non-null.
            this.args = args ?? new object[0];
        }

        public string Code
        {
            get { return code; }
        }

        public string EnglishFormat
        {
            get { return englishFormat; }
        }

        public IReadOnlyList<object> Args
        {
            get { return args; }
        }
    }
}
