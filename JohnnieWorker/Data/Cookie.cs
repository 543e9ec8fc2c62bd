/*
 * Holds the best score, the name stored with it and the Play70 unlock flag as static state shared
 * across the game. The score and name persist in an isolated-storage file named TopScore as two
 * text lines, name first and score second. LoadScore fills the statics from that file and
 * SaveScore writes them back. Both set Play70 once the score exceeds 70 and never clear it, and
 * both swallow any exception.
 */
using System;
using System.IO.IsolatedStorage;
using System.IO;

namespace JohnnieWorker.Data
{
    public static class Cookie
    {
        public static int TopScore = 0;

        public static string Name = null;

        public static bool Play70 = false;

        public static void SaveScore()
        {
            try
            {
                using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream isoStream = isolatedStorage.OpenFile("TopScore", FileMode.Create))
                    {
                        StreamWriter sw = new StreamWriter(isoStream);
                        sw.WriteLine(Name);
                        sw.WriteLine(TopScore);
                        // Only scores above 70 unlock, so a score of exactly 70 does not.
                        if (TopScore > 70)
                        {
                            Play70 = true;
                        }
                        // Closing the writer flushes its buffer into the stream before the using
                        // block disposes it; without this the two lines may never reach the file.
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public static void LoadScore()
        {
            try
            {
                using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isolatedStorage.FileExists("TopScore"))
                    {
                        using (IsolatedStorageFileStream isoStream = isolatedStorage.OpenFile("TopScore", FileMode.Open))
                        {
                            StreamReader sr = new StreamReader(isoStream);
                            Name = sr.ReadLine();
                            // Lines are read in the order SaveScore writes them. If the second
                            // line is missing or not a number, parsing throws after Name has
                            // already been replaced, so TopScore keeps its old value.
                            TopScore = int.Parse(sr.ReadLine());
                            if (TopScore > 70)
                            {
                                Play70 = true;
                            }
                            sr.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }        
    }
}
