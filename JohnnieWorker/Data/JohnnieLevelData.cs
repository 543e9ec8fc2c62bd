/*
 * Supplies the JohnnieData for each spawn by index. A fixed table of hand-set entries is built in
 * the constructor, and any index past its end gets a randomly generated entry instead. Callers
 * read through the indexer, which picks between the two, so an ever-growing index never runs out.
 * The random branch uses this instance's own generator, not GameRandom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JohnnieWorker.Data
{
    public class JohnnieLevelData
    {
        /// <summary>
        /// Seeded like GameRandom from the current time in whole minutes, so two instances built
        /// within the same minute produce identical random entries.
        /// </summary>
        private Random random;

        public List<JohnnieData> JohnnieLevel;

        public JohnnieLevelData()
        {
            random = new Random((int)(DateTime.Now.ToOADate() * 24 * 60));

            // Entries are handed out in list order, index 0 first, and are grouped by the first
            // constructor argument, which steps from -100 to -180.
            JohnnieLevel = new List<JohnnieData>()
            {
                #region 前70個
                new JohnnieData(-100, 0, 3f),
                new JohnnieData(-100, 0, 20f),
                new JohnnieData(-100, 0, 3f),

                new JohnnieData(-100, 0, 14f),
                new JohnnieData(-100, 0, 3f),
                new JohnnieData(-100, 0, 4f),
                new JohnnieData(-100, 0, 10f),
                new JohnnieData(-100, 0, 8f),
                new JohnnieData(-100, 0, 5f),

                new JohnnieData(-110, 0, 20f),
                new JohnnieData(-110, 0, 3f),
                new JohnnieData(-110, 0, 14f),
                new JohnnieData(-110, 0, 3f),
                new JohnnieData(-110, 0, 3f),
                new JohnnieData(-110, 0, 14f),
                new JohnnieData(-110, 0, 1f),
                new JohnnieData(-110, 0, 8f),
                new JohnnieData(-110, 0, 3f),
                new JohnnieData(-110, 0, 8f),

                new JohnnieData(-120, 0, 20f),
                new JohnnieData(-120, 0, 3f),
                new JohnnieData(-120, 0, 12f),
                new JohnnieData(-120, 0, 2f),
                new JohnnieData(-120, 0, 3f),
                new JohnnieData(-120, 0, 8f),
                new JohnnieData(-120, 0, 2f),
                new JohnnieData(-120, 0, 8f),
                new JohnnieData(-120, 0, 3f),
                new JohnnieData(-120, 0, 6f),

                new JohnnieData(-140, 0, 20f),
                new JohnnieData(-140, 0, 3f),
                new JohnnieData(-140, 0, 7f),
                new JohnnieData(-140, 0, 1f),
                new JohnnieData(-140, 0, 3f),
                new JohnnieData(-140, 0, 10f),
                new JohnnieData(-140, 0, 1f),
                new JohnnieData(-140, 0, 8f),
                new JohnnieData(-140, 0, 3f),
                new JohnnieData(-140, 0, 6f),

                new JohnnieData(-160, 0, 20f),
                new JohnnieData(-160, 0, 3f),
                new JohnnieData(-160, 0, 4f),
                new JohnnieData(-160, 0, 4f),
                new JohnnieData(-160, 0, 3f),
                new JohnnieData(-160, 0, 8f),
                new JohnnieData(-160, 0, 1f),
                new JohnnieData(-160, 0, 8f),
                new JohnnieData(-160, 0, 3f),
                new JohnnieData(-160, 0, 6f),

                new JohnnieData(-180, 0, 10f),
                new JohnnieData(-180, 0, 3f),
                new JohnnieData(-180, 0, 4f),
                new JohnnieData(-180, 0, 3f),
                new JohnnieData(-180, 0, 3f),
                new JohnnieData(-180, 0, 6f),
                new JohnnieData(-180, 0, 2f),
                new JohnnieData(-180, 0, 8f),
                new JohnnieData(-180, 0, 3f),
                new JohnnieData(-180, 0, 2f),
	            #endregion
            };
        }

        public JohnnieData this[int index]
        {
            get
            {
                // Any index at or past Count gets a fresh random entry on each call, so reading
                // the same high index twice gives different data; a negative index reaches the
                // list and throws ArgumentOutOfRangeException.
                if (index >= JohnnieLevel.Count)
                {
                    return RandomData();
                }
                else
                {
                    return JohnnieLevel[index];
                }
            }
        }

        private JohnnieData RandomData()
        {
            JohnnieData data = new JohnnieData();
            // About 8% of random entries get an X velocity of exactly 100; the rest get 170 plus
            // up to 30, so a draw of 0.5 gives 185 and the range is [170, 200).
            if (random.NextDouble() < 0.08)
            {
                data.Velocity.X = 100;
            }
            else
            {
                data.Velocity.X = 170 + (float)random.NextDouble() * 30;
            }

            // Wait time lies in [1, 4): a draw of 0.5 gives 1 + 1.5 = 2.5.
            data.WaitTime = 1 + (float)random.NextDouble() * 3;
            return data;
        }
    }
}
