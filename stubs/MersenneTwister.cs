// Stand-in for the MersenneTwister class the game shipped with: the MT19937 generator, Next() giving
// non-negative ints (the top 31 bits of each 32-bit output).
public class MersenneTwister
{
	const int N = 624, M = 397;
	readonly uint[] mt = new uint[N];
	int index;

	public MersenneTwister (int seed)
	{
		mt [0] = (uint)seed;
		for (index = 1; index < N; index++)
			mt [index] = 1812433253u * (mt [index - 1] ^ (mt [index - 1] >> 30)) + (uint)index;
	}

	uint NextUInt ()
	{
		if (index >= N) {
			for (int k = 0; k < N; k++) {
				uint y = (mt [k] & 0x80000000u) | (mt [(k + 1) % N] & 0x7fffffffu);
				mt [k] = mt [(k + M) % N] ^ (y >> 1) ^ ((y & 1u) != 0 ? 0x9908b0dfu : 0u);
			}
			index = 0;
		}
		uint x = mt [index++];
		x ^= x >> 11;
		x ^= (x << 7) & 0x9d2c5680u;
		x ^= (x << 15) & 0xefc60000u;
		x ^= x >> 18;
		return x;
	}

	public int Next ()
	{
		return (int)(NextUInt () >> 1);
	}
}
