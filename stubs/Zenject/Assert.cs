// Stand-in for ModestTree.Assert, Zenject's assertion helper: a failed check throws a ZenjectException.
using Zenject;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message, params object[] args)
        {
            if (!condition)
            {
                Fail(message, args);
            }
        }

        public static void IsNotNull(object value, string message, params object[] args)
        {
            if (value == null)
            {
                Fail(message, args);
            }
        }

        private static void Fail(string message, object[] args)
        {
            // Only format when arguments are given, so braces in plain messages stay as they are.
            throw new ZenjectException("Assert hit! " + (args.Length > 0 ? string.Format(message, args) : message));
        }
    }
}
