/*
 * Rebuilds an AssetData from a compiled content stream, section by section. Each section begins
 * with an Int32 count followed by that many records. Textures, sound effects and fonts are loaded
 * through the content manager by asset name. Images and animations instead look up textures read
 * earlier, so the stream must list the five sections in exactly this order.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace HelpEngineData
{
    public class AssetDataReader : ContentTypeReader<AssetData>
    {

        protected override AssetData Read(ContentReader input, AssetData existingInstance)
        {
            // When the pipeline passes an existing instance, entries are added to its
            // dictionaries, and a key already present makes Add throw.
            AssetData data = existingInstance;
            if (data == null)
                data = new AssetData();

            ReadTexture(input, data);
            ReadSoundEffect(input, data);
            ReadFont(input, data);
            ReadImage(input, data);
            ReadAnimation(input, data);

            return data;
        }

        private static void ReadAnimation(ContentReader input, AssetData data)
        {
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string animationName = input.ReadString();
                // The key must name a texture from the texture section; an unknown key throws
                // KeyNotFoundException.
                Texture2D texture = data.TextureSourceList[input.ReadString()];
                bool isLoop=input.ReadBoolean();
                int frameCount = input.ReadInt32();
                AnimationFrame[] frames = new AnimationFrame[frameCount];
                for (int j = 0; j < frameCount; j++)
                {
                    frames[j] = new AnimationFrame();
                    frames[j].Source = input.ReadObject<Rectangle>();
                    // The value is read as an Int32 and stored in a float, so display times are
                    // whole milliseconds.
                    frames[j].StayMilliseconds = input.ReadInt32();
                    frames[j].Origin=input.ReadVector2();

                }

                AnimationData ad = new AnimationData(frames);
                ad.AnimationName = animationName;
                ad.Picture = texture;
                ad.IsLoop=isLoop;
                // Animations are keyed by name, and a repeated name throws ArgumentException.
                data.AnimationDataList.Add(ad.AnimationName, ad);
            }
        }

        private void ReadImage(ContentReader input, AssetData data)
        {
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ImageData imageData = new ImageData();
                imageData.ImageName = input.ReadString();
                imageData.Picture = data.TextureSourceList[input.ReadString()];
                imageData.Origin = input.ReadVector2();
                // The source rectangle is read as a nullable object, so an image record may carry
                // no rectangle.
                imageData.Source = input.ReadObject<Rectangle?>();
                data.ImageDataList.Add(imageData.ImageName, imageData);
            }
        }

        private static void ReadFont(ContentReader input, AssetData data)
        {
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // C# evaluates arguments left to right, so each record is read as a dictionary key
                // first and then the asset name to load.
                data.FontSourceList.Add(input.ReadString(),input.ContentManager.Load<SpriteFont>(input.ReadString()));
            }
        }

        private static void ReadTexture(ContentReader input, AssetData data)
        {
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                data.TextureSourceList.Add(input.ReadString(), input.ContentManager.Load<Texture2D>(input.ReadString()));
            }
        }

        private static void ReadSoundEffect(ContentReader input, AssetData data)
        {
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                data.SoundEffectList.Add(input.ReadString(), input.ContentManager.Load<SoundEffect>(input.ReadString()));
            }
        }


    }
}
