/*
 * Holds the assets loaded from one content file in dictionaries keyed by name. The reader fills
 * the texture dictionary first, because image and animation entries look up their texture in it by
 * key.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace HelpEngineData
{
    /// <summary>
    /// 资源数据的记录
    /// </summary>
    public class AssetData
    {
        public string Doc { get; set; }

        public Dictionary<string, Texture2D> TextureSourceList=new Dictionary<string, Texture2D>();
        public Dictionary<string, SoundEffect> SoundEffectList = new Dictionary<string, SoundEffect>();
        public Dictionary<string, SpriteFont> FontSourceList = new Dictionary<string, SpriteFont>();
        public Dictionary<string, ImageData> ImageDataList = new Dictionary<string, ImageData>();
        public Dictionary<string, AnimationData> AnimationDataList = new Dictionary<string, AnimationData>();
    }
}
