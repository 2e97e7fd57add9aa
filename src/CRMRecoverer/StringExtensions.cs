namespace CRMRecoverer
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Returns the text with every blank removed, for example "my server" gives "myserver".
        /// </summary>
        public static string ExceptBlanks(this string text)
        {
            return text.Replace(" ", string.Empty);
        }
    }
}
