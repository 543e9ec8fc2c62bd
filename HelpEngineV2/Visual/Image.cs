/*
 * Static sprite whose texture, origin and source rectangle come from an ImageData; ChangeImageData
 * swaps all three in place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using HelpEngineData;

namespace HelpEngineV2.Visual
{
    /// <summary>
    /// 影像物件
    /// </summary>
    public class Image : VisualItem
    {

        #region Fields
        /// <summary>
        /// 影像資料
        /// </summary>
        protected ImageData ImageData;
        #endregion

        #region Method

        #region Ctor
        /// <summary>
        /// 初始化影像物件
        /// </summary>
        public Image(ImageData data)
        {
            ChangeImageData(data);
            Visible = true;
        }
        #endregion
        #region Public
        /// <summary>
        /// 互換影像資料
        /// </summary>
        public void ChangeImageData(ImageData data)
        {
            ImageData = data;
            // Picture must be set before Source, because the Source setter reads the texture size
            // when the rectangle is null.
            Picture = data.Picture;
            Origin = data.Origin;
            Source = data.Source;
        }
        #endregion
        #endregion
    }
}
