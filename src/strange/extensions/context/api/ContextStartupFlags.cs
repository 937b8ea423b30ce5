/*
 * Bitwise-combinable startup flags; AUTOMATIC is zero, meaning neither manual flag is set.
 */
using System;

namespace strange.extensions.context.api
{
    [Flags]
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0,
        MANUAL_MAPPING = 1,
        MANUAL_LAUNCH = 2
    }
}
