// Stand-in for FullSerializer's fsResult (success flag plus messages), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FullSerializer
{
    /// <summary>
    /// Immutable outcome of a (de)serialization step; + joins two outcomes and keeps the messages
    /// of both. Any message, warning or error, counts for HasWarnings.
    /// </summary>
    public struct fsResult
    {
        public static readonly fsResult Success = new fsResult();

        bool failed;
        string[] messages;

        internal static fsResult Warn(string _message)
        {
            return new fsResult { messages = new[] { _message } };
        }

        internal static fsResult Fail(string _message)
        {
            return new fsResult { failed = true, messages = new[] { _message } };
        }

        public static fsResult operator +(fsResult _a, fsResult _b)
        {
            return new fsResult
            {
                failed = _a.failed || _b.failed,
                messages = _a.messages == null ? _b.messages : _b.messages == null ? _a.messages : _a.messages.Concat(_b.messages).ToArray(),
            };
        }

        public bool HasWarnings => messages != null && messages.Length > 0;

        public IEnumerable<string> RawMessages => messages ?? Array.Empty<string>();

        public string FormattedMessages => string.Join(",\n", RawMessages);

        /// <summary>
        /// Throws when the step failed or left any message.
        /// </summary>
        public fsResult AssertSuccessWithoutWarnings()
        {
            if (failed || HasWarnings)
            {
                throw new Exception(FormattedMessages);
            }
            return this;
        }
    }
}
