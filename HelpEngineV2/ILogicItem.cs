/*
 * An updatable item with an enabled flag and a removal-request flag.
 */
namespace HelpEngineV2
{
    public interface ILogicItem
    {
        bool NeedRemove { get; set; }

        bool Enabled
        {
            get;
            set;
        }

        void Update(float time);
    }
}
