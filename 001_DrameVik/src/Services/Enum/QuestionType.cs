/*
 * Question kinds (open, boolean or options), explicitly numbered 0 to 2.
 */
using System;

namespace DrameVik.Services.Enum
{
    public enum QuestionType
    {
        Open =0,
        Boolean =1,
        Options=2
    }
}
