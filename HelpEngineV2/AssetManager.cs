/*
 * Keeps one shared set of loaded assets and hands out entries from it by name. InitAssetManager
 * loads an AssetData through the given ContentManager and stores it in the static Current
 * instance. Every getter reads Current.Data, so initialisation must come first. Textures, sound
 * effects and fonts come straight from the loaded lists. Image and animation data are returned
 * through Clone(), and GetImage and GetAnimation wrap those results in new Image and Animation
 * objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineData;
using HelpEngineV2.Visual;

namespace HelpEngineV2
{
    /// <summary>
    /// 資源管理員
    /// </summary>
    public class AssetManager
    {
        /// <summary>
        /// 資源資料
        /// </summary>
        AssetData Data;
        /// <summary>
        /// 本身
        /// </summary>
        public static AssetManager Current;
        private AssetManager()
        { 
        
        }
        /// <summary>
        /// 初始化資源管理員
        /// </summary>

        public static void InitAssetManager(ContentManager content,string assetName)
        {
            // Calling this again replaces Current, so later lookups read the newly loaded data.
            Current = new AssetManager();
            Current.Data = content.Load<AssetData>(assetName);
        }

        #region GetAssetMethod

        #region Create
        /// <summary>
        /// 取得Texture2D
        /// </summary>
        public static Texture2D GetTexture2D(string name)
        {
            return Current.Data.TextureSourceList[name];
        }
        /// <summary>
        /// 取得SoundEffect
        /// </summary>
        public static SoundEffect GetSoundEffect(string name)
        {
            return Current.Data.SoundEffectList[name];
        }
        /// <summary>
        /// 取得SpriteFont
        /// </summary>
        public static SpriteFont GetFont(string name)
        {
            return Current.Data.FontSourceList[name];
        }
        /// <summary>
        /// 取得ImageData
        /// </summary>
        public static ImageData GetImageData(string name)
        {
            // Hands out the result of Clone() instead of the stored entry.
            return Current.Data.ImageDataList[name].Clone();
        }
        /// <summary>
        /// 取得 Image
        /// </summary>
        public static Image GetImage(string name)
        {
            return new Image(GetImageData(name));
        }
        /// <summary>
        /// 取得AnimationData
        /// </summary>
        public static AnimationData GetAnimationData(string name)
        {
            return Current.Data.AnimationDataList[name].Clone();
        }
        /// <summary>
        /// 取得Animation
        /// </summary>
        public static Animation GetAnimation(string name)
        {
            return new Animation(GetAnimationData(name));
        }
        #endregion
        #endregion
    }
}
