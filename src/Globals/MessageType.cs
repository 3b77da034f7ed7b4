/*
 * Kinds of logged or displayed messages, including build outcomes.
 */
using System;

namespace Globals
{
    public enum MessageType
    {
        None,
        Info,
        Debug,
        Error,
        Warning,
        BuildError,
        BuildWarning,
        Exception, BuildSuccess
    }
}
