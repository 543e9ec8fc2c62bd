/*
 * Describes a looping or one-shot animation as an image whose texture, origin and source come from
 * the base class, plus an array of frames read by index.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace HelpEngineData
{
    public class AnimationData:ImageData
    {
        AnimationFrame[] Frames;
        public string AnimationName;

        public bool IsLoop { get; set; }

        public AnimationFrame this[int index]
        {
            get { return Frames[index]; }
        }

        public int FrameCount
        {
            get { return Frames.Length; }
        }

        public AnimationData(AnimationFrame[] frames)
        {
            Frames = frames;
        }

        /// <summary>
        /// The copy gets the same frames array reference, so a change to any frame shows in both
        /// instances.
        /// </summary>
        public AnimationData Clone()
        {
            AnimationData data=new AnimationData(Frames);
            data.ImageName=this.ImageName;
            data.AnimationName=this.AnimationName;
            data.IsLoop=this.IsLoop;
            data.Origin=this.Origin;
            data.Picture=this.Picture;
            data.Source=this.Source;

            return data;
        }
    }
}
