namespace pelnovel {
    /// <summary>
    /// The plug-in's localized texts; the curve code only keeps a reference to it.
    /// </summary>
    public class CSLocalization {
    }
}
