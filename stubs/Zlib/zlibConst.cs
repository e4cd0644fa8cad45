// Stand-in for zlib.net's zlib.zlibConst (constants of the zlib port), which is not served here.
namespace zlib
{
	public sealed class zlibConst
	{
		public const int Z_DEFAULT_COMPRESSION = -1;
	}
}
