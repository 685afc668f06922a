/*
 * Wraps one 32-bit unsigned integer in a struct named after the C type.
 */
namespace FFmpeg.AutoGen
{
	public struct size_t
	{
		public uint value;
	}
}
