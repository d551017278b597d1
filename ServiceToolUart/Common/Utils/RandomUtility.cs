/*
 * Returns random integers. Each call seeds a fresh System.Random with four bytes from the
 * cryptographic generator and draws a single value from it.
 */
using System;
using System.Security.Cryptography;

namespace ServiceToolUart.Common.Utils {
    public class RandomUtility {

        public static int Random() {
            var rndCrypt = RandomNumberGenerator.Create();
            var randBytes = new byte[4];
            rndCrypt.GetBytes(randBytes);

            var rnd = new Random(BitConverter.ToInt32(randBytes));
            return rnd.Next();
        }

        public static int Random(int maxValue) {
            var rndCrypt = RandomNumberGenerator.Create();
            var randBytes = new byte[4];
            rndCrypt.GetBytes(randBytes);

            var rnd = new Random(BitConverter.ToInt32(randBytes));
            return rnd.Next(maxValue);
        }

        public static int Random(int minValue, int maxValue) {
            var rndCrypt = RandomNumberGenerator.Create();
            var randBytes = new byte[4];
            rndCrypt.GetBytes(randBytes);

            var rnd = new Random(BitConverter.ToInt32(randBytes));
            // maxValue is exclusive, so Random(400, 600) gives 400 to 599. A minValue greater than
            // maxValue throws ArgumentOutOfRangeException.
            return rnd.Next(minValue, maxValue);
        }
    }
}
