/*
 * Holds the asset list at build time as plain lists in file order: textures, sounds and fonts as
 * name-and-content-path pairs, and images and animations as records that name a texture. The
 * importer fills it one line at a time, and the writer writes each list as a count followed by its
 * items, so list order is the order written.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace HelpEngineData
{
    /// <summary>
    /// 資源清單（建置時）：AssetDataImporter 讀入，AssetDataWriter 寫出，執行時由 AssetDataReader 讀成 AssetData
    /// </summary>
    public class AssetDataContent
    {
        /// <summary>
        /// 名稱與內容路徑
        /// </summary>
        public List<KeyValuePair<string, string>> Textures = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Same name-and-path pairs as Textures; duplicate names are kept, because nothing here
        /// checks them.
        /// </summary>
        public List<KeyValuePair<string, string>> SoundEffects = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> Fonts = new List<KeyValuePair<string, string>>();

        public List<ImageDataContent> Images = new List<ImageDataContent>();
        public List<AnimationDataContent> Animations = new List<AnimationDataContent>();
    }

    /// <summary>
    /// 影像：材質名稱、原點、範圍（null 為整張材質）
    /// </summary>
    public class ImageDataContent
    {
        public string ImageName;
        public string TextureName;
        public Vector2 Origin;
        /// <summary>
        /// Left null when the image line has no more than five words.
        /// </summary>
        public Rectangle? Source;
    }

    /// <summary>
    /// 動畫：材質名稱、是否循環、各幅
    /// </summary>
    public class AnimationDataContent
    {
        public string AnimationName;
        public string TextureName;
        public bool IsLoop;
        public List<AnimationFrameContent> Frames = new List<AnimationFrameContent>();
    }

    /// <summary>
    /// 動畫的一幅：範圍、停留毫秒、原點
    /// </summary>
    public class AnimationFrameContent
    {
        public Rectangle Source;
        public int StayMilliseconds;
        public Vector2 Origin;
    }
}
