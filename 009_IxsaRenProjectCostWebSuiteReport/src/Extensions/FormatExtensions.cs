namespace IxsaRen.ProjectCost.WebSuite.Reporting.Extensions
{
    /// <summary>
    /// Represents the options for removing empty lines.
    /// </summary>
    enum RemoveEmptyLines
    {
        /// <summary>
        /// All empty lines should be kept.
        /// </summary>
        None,

        /// <summary>
        /// Only the empty lines at the end of the string should be removed.
        /// </summary>
        Trailing,

        /// <summary>
        /// All empty lines should be removed.
        /// </summary>
        All
    }


    /// <summary>
    /// Represents the type of line ending used in a string or text file.
    /// </summary>
    enum LineEnding
    {
        /// <summary>
        /// The traditional Mac line ending character. A single CR character.
        /// </summary>
        Cr, //\r

        /// <summary>
        /// The Unix/Linux line ending character used in standard text files. A single LF character.
        /// </summary>
        Lf, //\n

        /// <summary>
        /// The Windows line ending character.  A combination of both CR and LF characters.
        /// </summary>
        CrLf //\r\n
    }
}
