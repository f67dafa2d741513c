namespace App.Stubs
{
    /// <summary>
    /// A call that the constructors and Main make first; it does nothing.
    /// </summary>
    internal static class EmptyHelper
    {
        internal static void DoNothing()
        {
        }
    }
}
