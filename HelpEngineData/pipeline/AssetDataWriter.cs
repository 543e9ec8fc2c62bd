/*
 * Serializes AssetDataContent in a fixed order: the texture, sound and font pairs, then images,
 * then animations with their frames, with each list preceded by its count. The reader named by
 * GetRuntimeReader must take the same sequence, so changing the order or adding a write here needs
 * the same change on the reading side.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace HelpEngineData
{
    /// <summary>
    /// 寫出資源檔，順序與 AssetDataReader 讀取相同
    /// </summary>
    [ContentTypeWriter]
    public class AssetDataWriter : ContentTypeWriter<AssetDataContent>
    {
        protected override void Write(ContentWriter output, AssetDataContent value)
        {
            WritePaths(output, value.Textures);
            WritePaths(output, value.SoundEffects);
            WritePaths(output, value.Fonts);

            output.Write(value.Images.Count);
            foreach (ImageDataContent image in value.Images)
            {
                output.Write(image.ImageName);
                output.Write(image.TextureName);
                output.Write(image.Origin);
                // Source may be null, so it goes through WriteObject, which records either a null
                // or the rectangle.
                output.WriteObject(image.Source);
            }

            output.Write(value.Animations.Count);
            foreach (AnimationDataContent animation in value.Animations)
            {
                output.Write(animation.AnimationName);
                output.Write(animation.TextureName);
                output.Write(animation.IsLoop);
                output.Write(animation.Frames.Count);
                foreach (AnimationFrameContent frame in animation.Frames)
                {
                    // Frame sources are never null but still use WriteObject, so the reader must
                    // read them as objects too.
                    output.WriteObject(frame.Source);
                    output.Write(frame.StayMilliseconds);
                    output.Write(frame.Origin);
                }
            }
        }

        private static void WritePaths(ContentWriter output, List<KeyValuePair<string, string>> paths)
        {
            output.Write(paths.Count);
            foreach (KeyValuePair<string, string> path in paths)
            {
                output.Write(path.Key);
                output.Write(path.Value);
            }
        }

        /// <summary>
        /// An assembly-qualified name resolved when the content loads, so it must match the
        /// reader's namespace and assembly exactly.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "HelpEngineData.AssetDataReader, HelpEngineData";
        }
    }
}
