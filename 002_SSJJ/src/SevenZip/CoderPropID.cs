namespace SevenZip
{
    /// <summary>
    /// Names a coder setting in ISetCoderProperties. Nothing sets coder properties: the LZMA coder
    /// (Compression/LZMA) runs with its defaults.
    /// </summary>
    public enum CoderPropID
    {
    }
}
