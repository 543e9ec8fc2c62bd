namespace HelpEngineV2.Scene
{
    public enum FlowAspectEnum
    {
        Up,Buttom,Left,Right
    }
}
