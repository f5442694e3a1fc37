/*
 * Static integer mixing helpers with no shared state. The file holds 32-bit and 64-bit
 * shift-and-multiply hashes that spread small input changes across every output bit, a
 * multiplicative hash reduced modulo 2^32, and a bit interleaver that merges two ints into one
 * 64-bit value. cServiceAuth calls hash64shift to build request signatures.
 */
using System;

namespace RightBackupService
{
    public class cNumericHashing
    {
        public static uint hash(uint x) {
	        // Each xor-shift folds the high 16 bits into the low ones before the multiply, which
	        // wraps modulo 2^32 in an unchecked context.
	        x = ((x >> 16) ^ x) * 0x45d9f3b;
	        x = ((x >> 16) ^ x) * 0x45d9f3b;
	        x = (x >> 16) ^ x;
	        return x;
        }

        //Knuth's Multiplicative method:
        public static Int64 KnuthMultiplicativeMethod(Int64 SecretKey)
        {
   	        // C# % keeps the dividend's sign, so a negative key gives a result in (-2^32, 0]; key
   	        // 1 gives 2654435761.
   	        return (SecretKey * 2654435761) % 4294967296;
        }


        //Ex of an interaver function
        public static Int64 spreadBits32(int y)
        {
	        long[] masks = { 0x5555555555555555, 0x3333333333333333, 0x0F0F0F0F0F0F0F0F, 0x00FF00FF00FF00FF, 0x0000FFFF0000FFFF, 0x00000000FFFFFFFF };
            int[] shifts = {1, 2, 4, 8, 16, 32 };
            	        
            // Sign extension of a negative y is cleared by the 32-bit mask; each later step moves
            // bit i toward bit 2i, e.g. y = 3 (0b11) becomes 5 (0b0101).
            long val = (y | ((Int64)y << shifts[5])) & masks[5];
	        
	        val = ( val | (val << shifts[4])) & masks[4];
	        val = (val | (val << shifts[3])) & masks[3];
            val = (val | (val << shifts[2])) & masks[2];
            val = (val | (val << shifts[1])) & masks[1];
	        return (val | (val << shifts[0])) & masks[0];
        }

        public static Int64 interleave64(int x, int y) 
        {
            // x fills the even bit positions and y the odd ones: x = 1, y = 1 gives 3.
            return spreadBits32(x) | (spreadBits32(y) << 1);
        }


        public static Int64 hash64shift(Int64 key)
        {
	        // Right shifts on Int64 are arithmetic, so a negative key spreads its sign bit, and
	        // every add wraps; the output can be any Int64.
	        key = (~key) + (key << 21); // key = (key << 21) - key - 1;
	        key ^= (key >> 24);
	        key = (key + (key << 3)) + (key << 8); // key * 265
	        key ^= (key >> 14);
	        key = (key + (key << 2)) + (key << 4); // key * 21
	        key ^= (key >> 28);
	        key += (key << 31);
	        return key;
        }

        /// <summary>
        /// The right shifts keep the sign of a negative key, and the multiply by c2 wraps modulo
        /// 2^32.
        /// </summary>
        public static Int32 hash32shiftmult(Int32 key) 
        {
            Int32 c2 = 668265261; // a prime or an odd constant
	        key = (key ^ 61) ^ (key >> 16);
	        key = key + (key << 3);
	        key = key ^ (key >> 4);
	        key = key * c2;
	        key = key ^ (key >> 15);
	        return key;
        }


    }
}
