/*
 * Exception carrying one integer, howMuch, set by its constructor and read from the public field
 * by whatever catches it.
 */
using System;

using primitives = java.lang;
using system = java.lang.System;
using util = java.util;
using io = java.io;
using exceptions = java.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed class ExpandHorizontalPipeException : exceptions::Exception
    {
        public int howMuch;

        public ExpandHorizontalPipeException(int howMuch)
        {
            this.howMuch = howMuch;
        }
    }

}
