// Stand-in for SharpZipLib's ICSharpCode.SharpZipLib.Zip: src/ only names it in a using.
namespace ICSharpCode.SharpZipLib.Zip
{
}
