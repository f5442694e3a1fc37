using System;
using System.Security.Cryptography;
namespace MsdnMag
{
    /// <summary>    
    /// Provides random data using <see cref="RNGCryptoServiceProvider"/> for use 
    /// anywhere <see cref="System.Random"/> is used.
    /// </summary>
    public class CryptoRandom : Random
    {
        private RNGCryptoServiceProvider rngCsp;
        /// <summary>
        /// Every call reuses this buffer, so one instance should not be used from several threads
        /// at once.
        /// </summary>
        private byte[] fourBytes;

        /// <summary>
        /// Initializes an instance of the <see cref="CryptoRandom"/> class using a 
        /// random seed value.
        /// </summary>
        public CryptoRandom()
        {
            this.rngCsp = new RNGCryptoServiceProvider();
            this.fourBytes = new byte[4];
        }

        /// <summary>
        /// Initializes an instance of the <see cref="CryptoRandom"/> class using the 
        /// specified seed value.
        /// </summary>
        /// <param name="ignoredSeed">Ignored by <see cref="CryptoRandom"/>. </param>
        public CryptoRandom(int ignoredSeed)
        {
            this.rngCsp = new RNGCryptoServiceProvider();
            this.fourBytes = new byte[4];
        }

        /// <summary>
        /// Returns a nonnegative random integer.
        /// </summary>
        /// <returns>A 32-bit signed integer greater than or equal to zero.</returns>
        public override int Next()
        {
            this.rngCsp.GetBytes(this.fourBytes);
            // Clearing the sign bit gives 0 to int.MaxValue inclusive; a negative draw such as
            // 0xFFFFFFFF becomes 0x7FFFFFFF.
            return BitConverter.ToInt32(this.fourBytes, 0) & 0x7fffffff;
        }

        /// <summary>
        /// Returns a nonnegative random integer less than the specified maximum.
        /// </summary>
        /// <param name="maxValue">
        /// The exclusive upper bound of the random number returned. <paramref
        /// name="maxValue"/> must be greater than or equal to zero.</param>
        /// <returns>
        /// A 32-bit signed integer greater than or equal to zero, and less than <paramref
        /// name="maxValue"/>; that is, the range of return values ordinarily includes 
        /// zero but not <paramref name="maxValue"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="maxValue"/> is less than zero.
        /// </exception>
        public override int Next(int maxValue)
        {
            if (maxValue < 0)
            {
                throw new ArgumentOutOfRangeException("maxValue");
            }

            // Reuses the unbiased range logic; maxValue 0 returns 0 through the equal-bounds
            // check.
            return this.Next(0, maxValue);
        }

        /// <summary>
        /// Returns a random integer within a specified range.
        /// </summary>
        /// <param name="minValue">The inclusive lower bound of the random number.</param>
        /// <param name="maxValue">
        /// The exclusive upper bound of the random number.
        /// </param>
        /// <returns>
        /// A 32-bit signed integer greater than or equal to <paramref name="minValue"/> 
        /// and less than <paramref name="maxValue"/>; that is, the range of return
        /// values includes <paramref name="minValue"/> but not <paramref
        /// name="maxValue"/>. If <paramref name="minValue"/> equals <paramref
        /// name="maxValue"/>, <paramref name="minValue"/> is returned.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="minValue"/> is greater than <paramref name="maxValue"/>.
        /// </exception>
        public override int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue");
            }

            if (minValue == maxValue)
            {
                // Returned without drawing from the generator, because an empty range has nothing
                // to sample.
                return minValue;
            }

            long diff = maxValue - minValue;
            while (true)
            {
                this.rngCsp.GetBytes(this.fourBytes);
                uint rand = BitConverter.ToUInt32(this.fourBytes, 0);

                // Draws span 2^32 values; only the largest multiple of diff below that is
                // accepted, so each result is equally likely.
                long max = (1 + (long)uint.MaxValue);
                long remainder = max % diff;
                // Rejection sampling: for diff 3, 2^32 % 3 is 1, so only 4294967295 is redrawn and
                // the loop rarely repeats.
                if (rand < max - remainder) 
                {
                    // rand % diff is below diff, so adding minValue stays under maxValue and fits
                    // an int.
                    return (int)(minValue + (rand % diff));
                }
            }
        }

        /// <summary>
        /// Returns a random floating-point number.
        /// </summary>
        /// <returns>
        /// A double-precision floating point number greater than or equal to 0.0, and
        /// less than 1.0.
        /// </returns>
        public override double NextDouble()
        {
            this.rngCsp.GetBytes(this.fourBytes);
            uint val = BitConverter.ToUInt32(this.fourBytes, 0);

            // Dividing by 2^32 rather than uint.MaxValue keeps the result below 1.0; the largest
            // draw gives (2^32-1)/2^32.
            return val / (1.0 + uint.MaxValue);
        }

        /// <summary>
        /// Fills the elements of a specified array of bytes with random numbers.
        /// </summary>
        /// <param name="buffer">An array of bytes to contain random numbers.</param>
        /// <exception cref="ArgumentNullException"><paramref name="buffer"/> is a null
        /// reference (Nothing in Visual Basic).
        /// </exception>
        public override void NextBytes(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.rngCsp.GetBytes(buffer);
        }
    }
}
