/*
 * Parses the line-based asset list into an AssetDataContent. Each line that is not blank and not a
 * # line is split on whitespace and handled by its first word. Frame lines attach to the animation
 * line read last, so order in the file matters. An unknown first word stops the import with
 * InvalidContentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace HelpEngineData
{
    /// <summary>
    /// 讀入資源清單，一行一項（# 為註解）：
    /// texture 名稱 路徑 | sound 名稱 路徑 | font 名稱 路徑 |
    /// image 名稱 材質 原點X 原點Y [X Y 寬 高] |
    /// animation 名稱 材質 loop|once，其後每幅一行：frame X Y 寬 高 毫秒 原點X 原點Y
    /// </summary>
    [ContentImporter(".txt", DisplayName = "Asset Data Importer - HelpEngine", DefaultProcessor = "PassThroughProcessor")]
    public class AssetDataImporter : ContentImporter<AssetDataContent>
    {
        public override AssetDataContent Import(string filename, ContentImporterContext context)
        {
            AssetDataContent data = new AssetDataContent();
            // The animation that the following frame lines belong to, so frame lines must come
            // after an animation line.
            AnimationDataContent animation = null;
            foreach (string line in File.ReadAllLines(filename))
            {
                // Null separators split on any whitespace and drop empty entries. An indented "
                // # note" still starts with "#", and extra words after the ones a line needs are
                // ignored.
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                switch (words[0])
                {
                    case "texture":
                        // Reads only words[1] and words[2], so a line with fewer than three words
                        // throws IndexOutOfRangeException.
                        data.Textures.Add(new KeyValuePair<string, string>(words[1], words[2]));
                        break;
                    case "sound":
                        data.SoundEffects.Add(new KeyValuePair<string, string>(words[1], words[2]));
                        break;
                    case "font":
                        data.Fonts.Add(new KeyValuePair<string, string>(words[1], words[2]));
                        break;
                    case "image":
                        ImageDataContent image = new ImageDataContent();
                        image.ImageName = words[1];
                        image.TextureName = words[2];
                        image.Origin = new Vector2(Number(words[3]), Number(words[4]));
                        // With more than five words, the next four form the rectangle: "image
                        // Floor Tiles 4 0 0 0 8 8" gives origin (4,0) and Source (0,0,8,8), while
                        // "image Floor Tiles 4 0" leaves Source null.
                        if (words.Length > 5)
                            image.Source = new Rectangle(Number(words[5]), Number(words[6]), Number(words[7]), Number(words[8]));
                        data.Images.Add(image);
                        break;
                    case "animation":
                        animation = new AnimationDataContent();
                        animation.AnimationName = words[1];
                        animation.TextureName = words[2];
                        // Any word other than exactly "loop", including "once" or "Loop", gives a
                        // non-looping animation.
                        animation.IsLoop = words[3] == "loop";
                        data.Animations.Add(animation);
                        break;
                    case "frame":
                        AnimationFrameContent frame = new AnimationFrameContent();
                        frame.Source = new Rectangle(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                        frame.StayMilliseconds = Number(words[5]);
                        frame.Origin = new Vector2(Number(words[6]), Number(words[7]));
                        // "frame 0 0 50 60 150 25 0" adds Source (0,0,50,60), a 150 ms stay and
                        // origin (25,0).
                        animation.Frames.Add(frame);
                        break;
                    default:
                        throw new InvalidContentException("Unknown line in " + filename + ": " + line);
                }
            }
            return data;
        }

        /// <summary>
        /// Whole numbers only, parsed with the invariant culture so the build machine's locale does
        /// not change them; "1.5" throws FormatException.
        /// </summary>
        private static int Number(string word)
        {
            return int.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
