namespace SyriTor.PackageCore
{
    /// <summary>
    /// Unpacking side of the package format: the key length it decrypts with.
    /// </summary>
    internal static class ExtractPackage
    {
        internal static int PASSWORD_ARRAY_LENGTH = CompressImpPackage.PASSWORD_ARRAY_LENGTH;
    }
}
