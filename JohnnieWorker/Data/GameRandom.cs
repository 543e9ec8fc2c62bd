/*
 * Wraps one static System.Random shared by every caller, seeded with the current time in whole
 * minutes; bounds follow Random, with maxValue exclusive.
 */
using System;

namespace JohnnieWorker.Data
{
    public class GameRandom
    {
        private static Random Current = new Random((int)(DateTime.Now.ToOADate() * 24 * 60));

        public static double NextDouble()
        {
            return Current.NextDouble();
        }

        public static int Next()
        {
            return Current.Next();
        }

        public static int Next(int maxValue)
        {
            return Current.Next(maxValue);
        }

        public static int Next(int minValue, int maxValue)
        {
            return Current.Next(minValue, maxValue);
        }
    }
}
